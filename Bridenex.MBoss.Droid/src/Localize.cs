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
            // Java gives locales as "en_US", but .NET culture names use "en-US".
            var netLanguage = androidLocale.ToString().Replace("_", "-");
            try
            {
                return new CultureInfo(netLanguage);
            }
            catch (CultureNotFoundException)
            {
                // A locale with no .NET culture, such as an old language code or a script suffix,
                // gets the neutral resources.
                return CultureInfo.InvariantCulture;
            }
        }
    }
}
