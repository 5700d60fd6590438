/*
 * Shows the end-of-quiz results page: it counts the correct answers in the list passed in, picks
 * one of three advice texts by the share answered correctly, and displays the user name, the score
 * and the answer list. The constructor then starts SaveScoreToDb without awaiting it. That method
 * adds this run's score and question count to running totals in Application.Current.Properties,
 * saves them, and sends the cumulative values with a platform tag and the app id to
 * ScoreOnlineManager. Errors from that online update are reported to App Center Crashes rather
 * than reaching the page.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Bridenex;

using Bridenex.MBoss.V2;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Xml.Serialization;



using Plugin.Connectivity;
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace Bridenex.MBoss.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinalPageText : ContentPage
    {
        private int _score;
        /// <summary>
        /// Holds this run's question count until SaveScoreToDb replaces it with the stored
        /// cumulative count.
        /// </summary>
        private int _total;
        private string _backgroundImage;
        private string _appLogo;
        /// <summary>
        /// Filled from appName and passed as the app id to the online score update.
        /// </summary>
        private string _appId;

        public FinalPageText(List<Answer> currentAnswers, string appName, string logoImage,
            string finalPageName, string finalPageTop, string finalPageGoodBooba, string finalPageBadBooba, string finalPageYourScore,
            string finalAppBarHome, string backgroundImage)
        {
            InitializeComponent();
            _appId = appName;
            _backgroundImage = backgroundImage;
            _appLogo = logoImage;
            // Android gets the image and iOS a white background; any other platform keeps the page
            // default.
            if (Device.RuntimePlatform.Equals("Android")) { BackgroundImage = _backgroundImage; }
            else if (Device.RuntimePlatform.Equals("iOS")) { BackgroundColor = Color.White; }
            Title = finalPageName;
            // Caluclate score : count all answer correct
            int score = currentAnswers.Count(x => x.IsCorrectAnswer);
            int total = currentAnswers.Count;
            _score = score;
            _total = total;
            // Compose score text : Title : X / Y + advice
            string advice = string.Empty;
            // The float cast keeps the fraction: 18 of 20 gives 0.9, above 0.85, so finalPageTop;
            // 14 of 20 gives 0.7, so finalPageGoodBooba; 13 of 20 gives 0.65, so
            // finalPageBadBooba. An empty list gives 0/0, which is NaN, so both comparisons are
            // false and the bad advice is chosen.
            var ratio = (float)score / total;
            if (ratio > 0.85f)
                advice = finalPageTop;
            else if (ratio > 0.69f)
                advice = finalPageGoodBooba;
            else
                advice = finalPageBadBooba;
            UserManagement userManager = new UserManagement();
            // The user name and caption are joined with no separator, then " X/Y" follows, e.g. "
            // 14/20".
            string scoreText = userManager.UserName + finalPageYourScore + string.Format(" {0}/{1}", score, total) ;

            ScoreLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));

            // Both labels are white on both platforms; only the advice size differs, Large on
            // Android and Medium on iOS.
            if (Device.RuntimePlatform.Equals("Android"))
            { ScoreAdvice.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)); ScoreAdvice.TextColor = Color.White; ScoreLabel.TextColor = Color.White; }
            else if (Device.RuntimePlatform.Equals("iOS"))
            { ScoreAdvice.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)); ScoreAdvice.TextColor = Color.White; ScoreLabel.TextColor = Color.White; }

            ScoreLabel.Text = scoreText;
            ScoreAdvice.Text = advice;

            MyListView.ItemsSource = currentAnswers;

            if (Device.RuntimePlatform.Equals("iOS")) { MyListView.BackgroundColor = Color.Transparent; }

            // Logo
            PicPunchline.Source = ImageSource.FromResource(logoImage);

            // Navigation buttons
            NavigationPage.SetHasBackButton(this, false);
            BarHome.Text = finalAppBarHome;
            // Not awaited, so the constructor returns before the totals are saved or the service
            // is called.
            SaveScoreToDb();

        }

        private async void SaveScoreToDb()
        {
            // local
            
            int scoreToSave = 0;
            // With no "Score" key, this run's score is stored alone; otherwise it is added to the
            // stored value, e.g. stored 30 plus 14 gives 44.
            if(!Application.Current.Properties.ContainsKey("Score"))
            {
                scoreToSave = _score;
            }
            else
            {
                var currentScore = int.Parse(Application.Current.Properties["Score"].ToString());
                scoreToSave = (_score + currentScore);
            }
            // Score is stored as a string and TotalQuestion as an int; both are read back through
            // ToString and int.Parse.
            Application.Current.Properties["Score"] = scoreToSave.ToString();
           
            // TotalQuestion is summed like Score, so the running score never exceeds it.
            if (!Application.Current.Properties.ContainsKey("TotalQuestion"))
            { Application.Current.Properties["TotalQuestion"] = _total;}
            else
            {
                var currentTotal = int.Parse(Application.Current.Properties["TotalQuestion"].ToString());
                // The field now holds the cumulative total, so the online update below receives
                // that rather than this run's count.
                _total += currentTotal;
                Application.Current.Properties["TotalQuestion"] = _total;
            }
            // The totals are persisted before the network call, so they are kept even when the
            // online update fails.
            await Application.Current.SavePropertiesAsync();

            //Write new score in Azure
            try
            {
                MobileServiceInvalidOperationException exception = null;

                try
                {
                    var currentPlatform = "Unknown";
                    // The platform tag stays "Unknown" on platforms other than Android and iOS.
                    if (Device.RuntimePlatform.Equals("Android")) { currentPlatform = AppConstantBase.Online_Os_Android; }
                    else if (Device.RuntimePlatform.Equals("iOS")) { currentPlatform = AppConstantBase.Online_Os_IOS; }

                    ScoreOnlineManager scoreOnlineManager = new ScoreOnlineManager();
                    // The cumulative score is sent together with the cumulative total.
                    await scoreOnlineManager.UpdateOnlineData(scoreToSave, _total, currentPlatform, _appId);

                }
                catch (MobileServiceInvalidOperationException e)
                {
                    // A service failure is tracked once, below, through the saved exception.
                    exception = e;
                }
                catch (Exception e)
                {
                    // Any other exception is tracked at once under the same property key.
                    var properties = new Dictionary<string, string> { { "FinalPageText", "Azure" } };
                    Crashes.TrackError(e, properties);
                }
                if (exception != null)
                {
                    var properties = new Dictionary<string, string> { { "FinalPageText", "Azure" } };
                    Crashes.TrackError(exception, properties);
                }
            }
            catch (Exception e)
            { var properties = new Dictionary<string, string> { { "FinalPageText", "Azure" } };
                // The outer handler also catches anything thrown by the tracking calls themselves.
                Crashes.TrackError(e, properties);
            }
        }

        void OnHomeClicked(object sender, EventArgs args)
        {
            // Pops the main page's stack without animation and without waiting, then runs the back
            // handler, which issues its own pop on this page's Navigation.
            Application.Current.MainPage.Navigation.PopAsync(false).ConfigureAwait(false);
            OnBackButtonPressed();
        }
        protected override bool OnBackButtonPressed()
        {
            Navigation.PopAsync(false);
            return base.OnBackButtonPressed();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Device.RuntimePlatform.Equals("Android")) { BackgroundImage = _backgroundImage; }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing the image here pairs with OnAppearing, which sets it again when the page
            // returns.
            if (Device.RuntimePlatform.Equals("Android")) { BackgroundImage = null; }
        }
    }
}
