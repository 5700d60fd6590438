/*
 * Two plain data shapes. The raw catalogue entry carries both store links; the processed entry
 * carries a loaded image and the single AppUrl chosen for the platform.
 */
using Xamarin.Forms;

namespace Bridenex
{
    public class MyAppContentXam
    {
        public string ImageUrl { get; set; }
        public string AppName { get; set; }
        public string Description { get; set; }
        public string AppUrl { get; set; }
        public string UrlAndroid { get; set; }
        public string UrlIOs { get; set; }
    }

    public class MyAppContentXamExtended
    {
        /// <summary>
        /// Loaded by MyAppContentXamProcess from the resource id that is also kept in ImageUrl.
        /// </summary>
        public ImageSource ImageData { get; set; }

        public string ImageUrl { get; set; }
        public string AppName { get; set; }
        public string Description { get; set; }
        public string AppUrl { get; set; }
    }
}
