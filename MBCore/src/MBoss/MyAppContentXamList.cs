/*
 * Builds a hard-coded catalogue of eight companion apps on construction. Each entry has a display
 * name, an embedded image resource id, a description key, and Android and iOS store links.
 * MyAppContentXamProcess reads ListOfApp, replaces each description key with text and picks the
 * link for the running platform. AppUrl is left empty in every entry here.
 */
using System.Collections.Generic;

namespace Bridenex.MBoss
{
    public class MyAppContentXamList
    {
        /// <summary>
        /// Public setter, so callers can replace the list after the constructor fills it.
        /// </summary>
        public List<MyAppContentXam> ListOfApp { get; set; }

        /// <summary>
        /// Elle ne sera jamais changée puisque créée en dure
        /// </summary>
        public MyAppContentXamList()
        {

            // Prefix for embedded resource ids. Appending ".MyApp.Rap152.png" gives
            // "Bridenex.MBoss.MyApp.Rap152.png", which ImageSource.FromResource later resolves.
            var nameApp = "Bridenex.MBoss";

            // List order sets the order of the processed list. Description values are lookup keys,
            // not display text: each must match one of the eight keys added in
            // MyAppContentXamProcess, or the dictionary indexer there throws KeyNotFoundException.
            ListOfApp = new List<MyAppContentXam>()
            {
                new MyAppContentXam
                {
                    // AppName is shown as written, while Description is swapped for
                    // caller-supplied text during processing.
                    AppName = "Music Boss Rap Fr",
                    AppUrl = "",
                    ImageUrl = nameApp + ".MyApp.Rap152.png",
                    Description = "OtherMBRapFr",
                    UrlAndroid = "https://play.google.com/store/apps/details?id=com.bridenex.mbossrapfr",
                    UrlIOs = "http://itunes.apple.com/app/id1147709071"
                },
                new MyAppContentXam
                {
                    AppName = "Punchlines Booba",
                    AppUrl = "",
                    ImageUrl = nameApp + ".MyApp.Booba152.png",
                    Description = "OtherPLBooba",
                    UrlAndroid = "https://play.google.com/store/apps/details?id=com.bridenex.plbooba",
                    UrlIOs = "http://itunes.apple.com/app/id1146177770"
                },
                new MyAppContentXam
                {
                    AppName = "Punchlines Michael Jackson",
                    AppUrl = "",
                    ImageUrl = nameApp + ".MyApp.MJJ150.png",
                    Description = "OtherPlMJJ",
                    UrlAndroid = "https://play.google.com/store/apps/details?id=com.bridenex.plmjj",
                    UrlIOs = "http://itunes.apple.com/app/id1147750762"
                },
                new MyAppContentXam
                {
                    AppName = "Music Boss Afro",
                    AppUrl = "",
                    ImageUrl = nameApp + ".MyApp.africa-150.png",
                    Description = "OtherMBAfro",
                    UrlAndroid = "https://play.google.com/store/apps/details?id=com.bridenex.mbossafro",
                    UrlIOs = "http://itunes.apple.com/app/id1147743005"
                },
                new MyAppContentXam
                {
                    AppName = "Music Boss Variet",
                    AppUrl = "",
                    ImageUrl = nameApp + ".MyApp.MBossFrançaise150.png",
                    Description = "OtherMBVariet",
                    UrlAndroid = "https://play.google.com/store/apps/details?id=com.bridenex.mbossvariet",
                    UrlIOs = "http://itunes.apple.com/app/id1147734737"
                },
                new MyAppContentXam
                {
                    AppName = "Music Boss Pop",
                    AppUrl = "",
                    ImageUrl = nameApp + ".MyApp.basic.png",
                    Description = "OtherMBPop",
                    UrlAndroid = "https://play.google.com/store/apps/details?id=com.bridenex.mbosspop2",
                    UrlIOs = "http://itunes.apple.com/app/id1147750762"
                },
                new MyAppContentXam
                {
                    AppName = "Music Boss Rap US",
                    AppUrl = "",
                    ImageUrl = nameApp + ".MyApp.MBossRapUs.jpg",
                    Description = "OtherMBRapUs",
                    UrlAndroid = "https://play.google.com/store/apps/details?id=com.bridenex.mbossrapus",
                    UrlIOs = "http://itunes.apple.com/app/id1147750762"
                },
                new MyAppContentXam
                {
                    AppName = "Music Boss R&B",
                    AppUrl = "",
                    ImageUrl = nameApp + ".MyApp.MBossRnB.jpg",
                    Description = "OtherMBRB",
                    UrlAndroid = "https://play.google.com/store/apps/details?id=com.bridenex.mbossrnb",
                    UrlIOs = "http://itunes.apple.com/app/id1147750762"
                }
            };
        }
    }
}
