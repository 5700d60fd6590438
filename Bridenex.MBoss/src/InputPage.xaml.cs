/*
 * Shows a prompt with an entry field. When the user completes the entry, its text goes to
 * UserManagement and MBMenu is pushed onto the navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bridenex.MBoss
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InputPage : ContentPage
    {
        public InputPage()
        {
			InitializeComponent();

            // Android takes the title from AppResources while iOS uses a fixed string; other
            // platforms leave Title unset.
            if(Device.RuntimePlatform.Equals("Android"))
            {
                Title = AppResources.ApplicationTitle;
            }
            else if(Device.RuntimePlatform.Equals("iOS"))
            {
                Title = "Music Boss";
            }

            PlayerText.Text = AppResources.MainMenuInputMessage;
            PlayerEntry.Completed += PlayerEntry_Completed;
        }

        /// <summary>
        /// Runs when the entry is completed. PushAsync keeps this page beneath MBMenu, so Back
        /// returns to it.
        /// </summary>
        private async void PlayerEntry_Completed(object sender, EventArgs e)
        {
            UserManagement manager = new UserManagement();
            manager.GetUserText(PlayerEntry.Text);
           await Navigation.PushAsync(new MBMenu());
        }
    }
}
