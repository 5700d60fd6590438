/*
 * An empty Xamarin.Forms View subclass with no properties or logic of its own.
 */
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    public class AdBanner : View
    {
        public AdBanner()
        {
        }
    }
}
