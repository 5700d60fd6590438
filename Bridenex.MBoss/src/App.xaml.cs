/*
 * Builds the root page and starts App Center. The constructor asks UserManagement whether a user
 * is recorded. It wraps either the entry page InputPage or the menu MBMenu in a NavigationPage,
 * then colours the bar by platform. OnStart registers Analytics and Crashes with App Center.
 * OnSleep and OnResume do nothing.
 */
using System;
using Bridenex;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace Bridenex.MBoss
{
    public partial class App : Application
    {
        public App()
        {
            // Loads the App.xaml markup before any page is built.
            InitializeComponent();
            UserManagement manager = new UserManagement();
            // With no recorded user, InputPage opens first and later pushes MBMenu onto this same
            // navigation stack.
            if (!manager.IsUserRecorded)
            {
                MainPage = new NavigationPage(new InputPage());
            }
            else
            {
                MainPage = new NavigationPage(new MBMenu());
            }

            // Bar colours are set only for Android and iOS; any other platform keeps the
            // NavigationPage defaults.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                MainPage.SetValue(NavigationPage.BarBackgroundColorProperty, Xamarin.Forms.Color.Black);
            }
            else if (Device.RuntimePlatform.Equals("iOS"))
            {
                MainPage.SetValue(NavigationPage.BarBackgroundColorProperty, Xamarin.Forms.Color.Gray);
            }
            // Colors
            if (Device.RuntimePlatform.Equals("Android"))
            {
                // Text colours pair with the bars above: white on black for Android, black on gray
                // for iOS.
                MainPage.SetValue(NavigationPage.BarTextColorProperty, Xamarin.Forms.Color.White);
            }
            else if (Device.RuntimePlatform.Equals("iOS"))
            {
                MainPage.SetValue(NavigationPage.BarTextColorProperty, Xamarin.Forms.Color.Black);
            }
        }

        protected override void OnStart()
        {
            // One string holds a secret per platform, keyed by name, and both services are enabled
            // for it.
            AppCenter.Start("android={Your Android App secret here};" +
                 "uwp={Your UWP App secret here};" +
                 "ios={Your iOS App secret here}",
               typeof(Analytics), typeof(Crashes));
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
