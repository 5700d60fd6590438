/*
 * Shows an AdMob banner wherever the shared AdBanner view appears. The assembly attribute maps
 * AdBanner to this renderer, and when the element is attached it builds a banner-sized AdView,
 * starts loading an ad with a default request and makes that view the native control.
 */
using Android.Gms.Ads;
using Bridenex.MBoss;
using Bridenex.MBoss.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AdBanner), typeof(CustomBannerRenderer))]
namespace Bridenex.MBoss.Droid
{
    public class CustomBannerRenderer : ViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            try
            {
                // Control stays null until SetNativeControl runs, so a renderer builds its AdView
                // once, even if the element changes again.
                if (Control == null)
                {
                    var adView = new AdView(Context);
                    adView.AdSize = AdSize.Banner;
                    adView.AdUnitId = "ca-app-pub-0000000000000000/0000000000";
                    var adParams = new AdRequest.Builder();

                    adView.LoadAd(adParams.Build());
                    SetNativeControl(adView);
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
