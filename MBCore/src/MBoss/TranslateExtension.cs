/*
 * XAML markup extension that looks up Text as a key in the AppResources resource set. The lookup
 * uses the culture reported by ILocalize, and when no translation exists the key itself is
 * returned.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bridenex.MBoss
{
    #region Language Translation
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        private readonly System.Globalization.CultureInfo ci;
        const string ResourceId = "Bridenex.MBoss.AppResources";

        /// <summary>
        /// The culture is read once per extension instance, when XAML creates it, so later culture
        /// changes do not affect this instance.
        /// </summary>
        public TranslateExtension()
        {
            //Culture de l'utilisateur
            ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
        }

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // With no key set, the result is an empty string and no lookup happens.
            if (Text == null)
            {
                return "";
            }

            // A new ResourceManager is built for every ProvideValue call.
            ResourceManager resmgr = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);
            var translate = resmgr.GetString(Text, ci);

            if (translate == null)
            {
                translate = Text; // returns the key, which GETS DISPLAYED TO THE USER
            }
            return translate;
        }
    }
    #endregion
}
