/*
 * Shows a score screen: the constructor fills the logo, column headers and the current player's
 * line from the stored "Score" property, then starts an online load of scores for the app id that
 * hides the loading grid and fills the list when it returns.
 */
using System;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;

namespace Bridenex.MBoss.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScorePage : ContentPage
    {
        string _appId;

        public ScorePage(string logoImage, string appId, string scoreQuestionName, string scorePlayerName, string scoreTotal)
        {
            _appId = appId;
            // Named XAML controls are only usable after InitializeComponent, so it must run before
            // they are set below.
            InitializeComponent();
            Analytics.TrackEvent("Score");

            //logo
            PlinesImage.Source = ImageSource.FromResource(logoImage);
                       
            //Column headers
            TotalQuestion.Text = scoreQuestionName;
            PlayerName.Text = scorePlayerName;


            //Player Score       
            string score = "0";

            if (Application.Current.Properties.ContainsKey("Score"))
            {
                score = Application.Current.Properties["Score"].ToString();
            }

            // scoreTotal is a format string, e.g. "scored {0}" with score "7" gives "name scored
            // 7"; with no stored score it shows 0.
            PlayerScore.Text = UserManagement.GetUserName() + " " + string.Format(scoreTotal, score);
           
            Title = "Score";

            GetData();
        }

        /// <summary>
        /// The constructor does not await this, so the page displays with the loading grid until
        /// the online data arrives.
        /// </summary>
        async void GetData()
        {
            var scoreManager = new ScoreOnlineManager();
            var items = await scoreManager.LoadOnlineData(_appId);
            LoadingGrid.IsEnabled = false;
            LoadingGrid.IsVisible = false;
            ScoreBox.ItemsSource = items;
        }
    }
}
