/*
 * Builds the main game menu: it reads game entries from "GameInfo.xml", shows them in a list with
 * embedded images, and lets the player start a music or text quiz for the selected entry. It also
 * pushes rules, about, other-apps and score pages, each logged to App Center Analytics first.
 * OnItemSelected stores the chosen entry in _result only while a connection is available, and the
 * start button reads _result, so a selection has to be made online before starting does anything.
 * On Android the background image is set when the page appears and cleared when it disappears.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Bridenex.MBoss.Core;
using Xamarin.Forms;
using Plugin.Connectivity;
using Xamarin.Forms.Xaml;

namespace Bridenex.MBoss
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MBMenu
    {
        /// <summary>
        /// Entry last selected while online; stays null until then, and the start button ignores
        /// clicks while it is null.
        /// </summary>
        private MBDataSourceItemExtended _result;

        /// <summary>
        /// Page background, used only on Android.
        /// </summary>
        private const string _backgroundImageAndroid = AppConstant.ImageStartPageBackground;

        public MBMenu()
        {
            InitializeComponent();
            // Device.RuntimePlatform is compared with the literal "Android", so any other platform
            // keeps the XAML-defined background.
            if(Device.RuntimePlatform.Equals("Android"))
            {
                BackgroundImage = _backgroundImageAndroid;
            }

            NavigationPage.SetHasNavigationBar(this, true);
            SetValue(NavigationPage.BarBackgroundColorProperty, Color.Black);

            LblSelectGame.Text = AppResources.MainMenuSelectGame;

            // The menu is shown with a navigation bar but without a back button.
            NavigationPage.SetHasBackButton(this, false);

            BtnStart.Text = AppResources.MainMenuStart;
            BarAbout.Text = AppResources.ParametreAbout;
            BarRule.Text = AppResources.RulesTitre;

            // Added in code rather than XAML, and wired to OnOtherClicked.
            var otherItem = new ToolbarItem
            {
                Order = ToolbarItemOrder.Primary,
                Text = AppResources.ParametreOtherApp
            };
            otherItem.Clicked += OnOtherClicked;
            ToolbarItems.Add(otherItem);

            Title = AppResources.ApplicationTitle;

            // Each XML entry is copied into an MBDataSourceItemExtended that adds an ImageSource,
            // because the list binds to the extended type.
            var dataSource = new ReadMBDataSourceItem(new MBTextReader().ReadText("GameInfo.xml")).Data;

            var listData = new System.Collections.Generic.List<MBDataSourceItemExtended>();

            foreach (var data in dataSource)
            {
                // Image resource names are built from the assembly namespace, so ImageMusicPath
                // must match an embedded resource under Bridenex.MBoss.Images.
                var item = new MBDataSourceItemExtended(data.IsBuyMusic) { Title = data.Title,
                    ImageData =
                        ImageSource.FromResource("Bridenex.MBoss.Images." + data.ImageMusicPath),
                    IsMusic = data.IsMusic, IsBuyMusic = data.IsBuyMusic, IsText = data.IsText, IsArtist = data.IsArtist,
                    FileName = data.FileName, FreeFileName = data.FreeFileName, TextFileName = data.TextFileName};
                listData.Add(item);
            }
            // The list is built once in the constructor and is not reloaded when the page
            // reappears.
            MyListView.ItemsSource = listData;

            // On iOS the list is made transparent so the page background shows through.
            if (Device.RuntimePlatform.Equals("iOS"))
            {
                MyListView.BackgroundColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Offline, the selection is not stored and an alert is shown; a previously stored _result
        /// is left as it was.
        /// </summary>
        private void OnItemSelected(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                _result = MyListView.SelectedItem as MBDataSourceItemExtended;
            }
            else
            {
                DisplayAlert(AppResources.RulesWarning, AppResources.InternetMessage, "Ok").ContinueWith(t => t,
                    TaskScheduler.FromCurrentSynchronizationContext());
            }
        } 

        /// <summary>
        /// Starts a quiz for _result when online. Entries with both music and text ask which mode
        /// to play; music-only entries go straight to the music quiz; entries without IsMusic lead
        /// to no navigation here.
        /// </summary>
        private async void Button_OnClicked(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                if(_result !=null) { if (_result.IsMusic && _result.IsText)
                    {
                        // DisplayAlert returns true for the accept button (the music option) and
                        // false for the cancel button (the text option).
                        var res = await DisplayAlert(AppResources.MainMenuSelectGame,
                            " ", AppResources.MainMenuRdbMusic,
                            AppResources.MainMenuRdbText);

                        if (res)
                        {
                            Analytics.TrackEvent("music game : " + _result.Title);
                            await Navigation.PushAsync(new QuestionMusicPage(_result));
                        }
                        else
                        {
                            Analytics.TrackEvent("music text : " + _result.Title);
                            await Navigation.PushAsync(new QuestionPage(_result));

                        }
                    }

                    // Not reached by entries that matched the previous block, because that block
                    // requires IsText, so only one page is pushed per click.
                    if (_result.IsMusic && !_result.IsText)
                    {
                        Analytics.TrackEvent("music game : " + _result.Title);
                        await Navigation.PushAsync(new QuestionMusicPage(_result));

                    }
                }
            }
            else
            {
                Analytics.TrackEvent("no internet connection");
                // The alert is not awaited; the handler returns while it is still showing.
                DisplayAlert(AppResources.RulesWarning, AppResources.InternetMessage, "Ok").ContinueWith(t => t,
                    TaskScheduler.FromCurrentSynchronizationContext());
            }
        }


        /// <summary>
        /// Each navigation handler logs an Analytics event, then pushes a new page built from logo
        /// and localized strings.
        /// </summary>
        async void OnRulesClicked(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Go to rules page");
            await Navigation.PushAsync(new RulesPage(AppConstant.LogoImage,
                AppResources.RulesWarning, AppResources.ZoutNextRelease, AppResources.RulesRules,
                AppResources.RulesWarningText, AppResources.ParametresRules));
        }

        async void OnAboutClicked(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Go to about page");
            await Navigation.PushAsync(new SettingPage(AppConstant.LogoImage, AppResources.ParametreMessageXamarin, AppResources.AboutTitle));
            
        }

        async void OnOtherClicked(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Go to other page");
            await Navigation.PushAsync(new Other(AppResources.ParametreOtherApp, 
                AppResources.OtherMBAfro, 
                AppResources.OtherMBPop,
                AppResources.OtherMBRapFr,
                AppResources.OtherMBRapUs,
                AppResources.OtherMBRB,
                AppResources.OtherMBVariet,
                AppResources.OtherPLBooba,
                AppResources.OtherPlMJJ));
        }

        async void OnScoreClicked(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Go to score page");
            await Navigation.PushAsync(new ScorePage(AppConstant.LogoImage,AppConstant.Online_appId, AppResources.ScoreQuestionName, AppResources.ScorePlayerName, AppResources.ScoreTotal));

        }


        /// <summary>
        /// Restores the Android background that OnDisappearing removes, so the image is present
        /// each time the page is shown again.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform.Equals("Android"))
            {
                BackgroundImage = _backgroundImageAndroid;
            }
        }

        /// <summary>
        /// Clearing the background on Android while the page is hidden pairs with OnAppearing,
        /// which sets it again.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (Device.RuntimePlatform.Equals("Android"))
            {
                BackgroundImage = null;
            }
            

        }
    }
}
