#pragma warning disable 1591
// The Android resource ids of Resources/, as aapt numbers them.

namespace Bridenex.MBoss.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int bg1 = 2130837504;
            public const int bg2 = 2130837505;
            public const int bg3 = 2130837506;
        }

        public partial class Mipmap
        {
            public const int mbrnb = 2130903040;
        }

        public partial class Layout
        {
            public const int Tabbar = 2130968576;
            public const int Toolbar = 2130968577;
        }

        public partial class Style
        {
            public const int MainTheme = 2131034112;
        }
    }
}
#pragma warning restore 1591
