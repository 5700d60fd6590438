/*
 * Turns the hard-coded app catalogue into display-ready entries. Each entry gets its embedded
 * image loaded, its description key replaced by text passed to the constructor, and a store link
 * chosen for the current platform. The eight constructor strings correspond one to one with the
 * catalogue's description keys. GoToAppStore then opens a chosen entry's link.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    public class MyAppContentXamProcess
    {
        public List<MyAppContentXamExtended> RealAppList { get; set; }

        public MyAppContentXamProcess(string otherMBAfro, string otherMBPop, string otherMBRapFr
            ,string otherMBRapUs,string otherMBRB, string otherMBVariet, string otherPLBooba, string otherPlMJJ)
        {
            var onlineData = new MyAppContentXamList();
            RealAppList = new List<MyAppContentXamExtended>();

            // Maps each catalogue Description key to the matching constructor argument.
            var englishText = new Dictionary<string, string>();
            englishText.Add("OtherMBAfro", otherMBAfro);
            englishText.Add("OtherMBPop", otherMBPop);
            englishText.Add("OtherMBRapFr", otherMBRapFr);
            englishText.Add("OtherMBRapUs", otherMBRapUs);
            englishText.Add("OtherMBRB", otherMBRB);
            englishText.Add("OtherMBVariet", otherMBVariet);
            englishText.Add("OtherPLBooba", otherPLBooba);
            englishText.Add("OtherPlMJJ", otherPlMJJ);

            foreach (var item in onlineData.ListOfApp)
            {
                MyAppContentXamExtended extendedApp = new MyAppContentXamExtended();

                extendedApp.ImageUrl = item.ImageUrl;
                extendedApp.ImageData = ImageSource.FromResource(item.ImageUrl);

                extendedApp.AppName = item.AppName;

                // The indexer throws KeyNotFoundException for a key missing from the dictionary,
                // which aborts the whole constructor.
                extendedApp.Description = englishText[item.Description];

                // On any platform other than Android or iOS, AppUrl is never assigned and stays
                // null.
                if (Device.RuntimePlatform.Equals("Android"))
                    extendedApp.AppUrl = item.UrlAndroid;
                else if (Device.RuntimePlatform.Equals("iOS"))
                    extendedApp.AppUrl = item.UrlIOs;

                RealAppList.Add(extendedApp);
            }
        }

        /// <summary>
        /// The url must be an absolute URI, or the Uri constructor throws before anything opens.
        /// </summary>
        public void GoToAppStore(string url)
        {
            Device.OpenUri(new Uri(url));
        }
    }
}
