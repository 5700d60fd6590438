/*
 * Holds string constants for app names, image and background names and lookup keys, plus the
 * MusicSelection enum, on top of AppConstantBase. All of them are const, so their values are
 * compiled into each caller.
 */
namespace Bridenex.MBoss
{
    public class AppConstant : AppConstantBase
    {
        #region APPLE CONSTANT
        public const string appNameRnB = "mbossrnb";
        public const string appNameRnB90 = "mbossrnb90";
        public const string appNameRnB2000 = "mbossrnb2000";
        public const string appNameBeyonce = "plbeyonce";
        public const string appNameRihanna = "plrihanna";
        #endregion

        #region OTHER APP & MEDIA
        /// <summary>
        /// This is a full manifest resource name, unlike the bare file names that follow.
        /// </summary>
        public const string LogoImage = "Bridenex.MBoss.Images.MBRnb.png";
        public const string ImageStartPageBackground = "bg2.jpg";
        public const string ImageFinalPageBackground = "bg1.jpg";
        public const string ImageTextPageBackground = "bg3.jpg";
        /// <summary>
        /// The music and text pages share one background file.
        /// </summary>
        public const string ImageMusicPageBackground = "bg3.jpg";
        public const string Online_appId = "MBossRnB";
        #region KEYS
        public const string BeyonceKey = "beyoncekey";
        public const string RihannaKey = "rihannakey";
        #endregion
        #endregion
        #region RDB
        public const string RB90Key = "rb90";
        public const string RB00Key = "rb00";
        #endregion

        /// <summary>
        /// Values are explicit, so casting 4 gives BeyonceText whatever the member order.
        /// </summary>
        public enum MusicSelection
        {
            RnB = 0,
            RnB90 = 1,
            RnB2000 = 2,
            BeyonceMusic = 3,
            BeyonceText = 4,
            RihannaMusic = 5,
            RihannaText = 6,
        }
    }
}
