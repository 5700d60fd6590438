/*
 * Contract that supplies the current culture, for culture-dependent formatting or localization.
 */
using System.Globalization;

namespace Bridenex.MBoss
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
    }
}
