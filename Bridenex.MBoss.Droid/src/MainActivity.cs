/*
 * Starts the Xamarin.Forms app in a portrait-only activity and forwards activity results to the
 * shared billing connection. OnCreate sets the tab and toolbar layouts, runs the base setup,
 * initialises Forms and then loads App.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Bridenex.MBoss.Droid
{
    [Activity(Label = "Music Boss RnB", Icon = "@mipmap/mbrnb", Theme = "@style/MainTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The static layout resources are set first, so they are in place when the base
            // activity and Forms start.
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Bridenex.MBoss.Droid.Resource.Layout.Tabbar;
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Bridenex.MBoss.Droid.Resource.Layout.Toolbar;
            base.OnCreate(bundle);
            Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App());
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // The purchase flow started by BuyProduct reports back here. Without this hand-off the
            // billing handler never learns the outcome and Purchase keeps waiting. Results are
            // forwarded only after an IAPService has created the connection.
            if (IAPService._serviceConnection != null)
            {
                IAPService._serviceConnection.BillingHandler.HandleActivityResult(requestCode, resultCode, data);
            }
        }
    }
}
