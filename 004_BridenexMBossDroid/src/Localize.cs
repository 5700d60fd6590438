using System.Globalization;
using Java.Util;
using Xamarin.Forms;

[assembly: Dependency(typeof(Bridenex.MBoss.Droid.Localize))]

namespace Bridenex.MBoss.Droid
{
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            var androidLocale = Locale.Default;
            var netLanguage = androidLocale.ToString().Replace("_", "-");
            return new CultureInfo(netLanguage);
        }
    }
}
