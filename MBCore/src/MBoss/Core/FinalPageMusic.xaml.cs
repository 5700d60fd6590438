/*
 * Shows the end-of-round results page for a music quiz. It counts correct answers, picks one of
 * three advice texts by the correct ratio, and lists each answer so a tapped song image can play
 * its preview through PlayMusic, using a Deezer runtime created on first use. The constructor also
 * starts SaveScoreToDb, which adds this round to running totals in the application properties,
 * saves them locally, then sends the totals online and reports failures to App Center Crashes.
 * Home and back both stop the platform audio service and pop pages, and on Android the background
 * image is set only while the page is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.WindowsAzure.MobileServices;
using System.Threading.Tasks;
using Bridenex.MBoss.V2;
using Deezer.Api;
using Bridenex.MBoss.Core;

namespace Bridenex.MBoss.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinalPageMusic : ContentPage
    {

        /// <summary>
        /// Correct answers this round; SaveScoreToDb reads it after the constructor sets it.
        /// </summary>
        int _score = 0;
        /// <summary>
        /// Starts as this round's answer count, but SaveScoreToDb replaces it with the accumulated
        /// total once a previous total is stored.
        /// </summary>
        int _total = 0;
        List<Answer> _currentAnswers;
        string _backgroundImage;
        string _appLogo;
        string _rulesWarning;
        /// <summary>
        /// Null until the first play tap, then reused for every later preview on this page.
        /// </summary>
        Deezer.Api.DeezerRuntime _deezer;
        
        string _questionPageNotAvailable;
        string _appId;

        public FinalPageMusic(List<Answer> currentAnswers, 
            string finalPageName, 
            string finalPageTop, 
            string finalPageGoodBooba, 
            string finalPageBadBooba, 
            string finalPageYourScore, 
            string finalAppBarHome,
            string backgroundImage,string appLogo,
            string rulesWarning,
            string questionPageNotAvailable,
            string appId)
        {
            InitializeComponent();

            _appLogo = appLogo;
            _rulesWarning = rulesWarning;
            _backgroundImage = backgroundImage;
            _questionPageNotAvailable = questionPageNotAvailable;
            _appId = appId;

            // Android gets the background image here and again in OnAppearing, and OnDisappearing
            // clears it.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                this.BackgroundImage = _backgroundImage;
            }

            Title = finalPageName;
            
            PicPunchline.Source = ImageSource.FromResource(_appLogo);

            // Unanswered items count toward the total but never toward the score.
            int score = currentAnswers.Count(x => x.IsCorrectAnswer);
            int total = currentAnswers.Count;

            _currentAnswers = currentAnswers;
            _score = score;
            _total = total;

            string score_advice = string.Empty;

            // Casting before dividing keeps the fraction; an empty list gives 0/0, which is NaN,
            // fails both comparisons and selects the bad advice.
            float ratio = (float)score / total;


            // The tests are strictly greater than: 6/7 ≈ 0.857 picks the top text, 17/20 = 0.85
            // and 5/7 ≈ 0.714 get the good text, and 6/10 = 0.6 gets the bad one.
            if (ratio > 0.85f)
                score_advice = finalPageTop;
            else if (ratio > 0.69f)
                score_advice = finalPageGoodBooba;
            else
                score_advice = finalPageBadBooba;

            UserManagement um = new UserManagement();
            
            ScoreLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            ScoreAdvice.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            // The user name is joined to the score text with no separator and followed by "
            // score/total", e.g. " 6/7".
            ScoreLabel.Text = um.UserName + finalPageYourScore + $" {score}/{total}";
            ScoreAdvice.Text = score_advice;
            
            
            // Each Answer is copied field by field into a new AnswerExtended, and the list view
            // binds to these copies, while _currentAnswers keeps the originals for PlayMusic.
            List<AnswerExtended> currentAnswersExtended = new List<AnswerExtended>();
            foreach (var item in currentAnswers)
            {
                AnswerExtended answerExtended = new AnswerExtended();
                answerExtended.ArtistName = item.ArtistName;
                answerExtended.DisplayArtist = item.DisplayArtist;
                answerExtended.IsAnswered = item.IsAnswered;
                answerExtended.IsCorrectAnswer = item.IsCorrectAnswer;
                answerExtended.QuestionIndex = item.QuestionIndex;
                answerExtended.ID = item.ID;
                answerExtended.SongImageUri = item.SongImageUri;
                answerExtended.SongName = item.SongName;
                currentAnswersExtended.Add(answerExtended);
            }
            MyListView.ItemsSource = currentAnswersExtended;


            if (Device.RuntimePlatform.Equals("iOS"))
            {
                MyListView.BackgroundColor = Color.Transparent;
            }

            // With no back button, the page is left through the Home bar item or the hardware back
            // button, and both stop audio.
            NavigationPage.SetHasBackButton(this, false);

            BarHome.Text = finalAppBarHome;
            // Called without await, so the constructor returns at the first await inside and
            // saving continues in the background.
            SaveScoreToDb();
        }

        /// <summary>
        /// Adds this round's score and total to the stored running "Score" and "TotalQuestion" and
        /// persists them before trying the online update. The online service receives the
        /// accumulated score and total, not just this round's.
        /// </summary>
        async void SaveScoreToDb()
        {
            int scoreToSave = 0;
            // The first round stores its own score, and later rounds add to the stored value: a
            // stored 12 plus this round's 5 saves 17.
            if (!Application.Current.Properties.ContainsKey("Score"))
            {
                scoreToSave = _score;
            }
            else
            {
                int currentScore = int.Parse(Application.Current.Properties["Score"].ToString());
                scoreToSave = _score + currentScore; //_score is question score sucessfully passed
            }

            // Score is written as a string and TotalQuestion as an int; both are read back through
            // ToString and int.Parse, so either form parses.
            Application.Current.Properties["Score"] = scoreToSave.ToString();

            if (!Application.Current.Properties.ContainsKey("TotalQuestion"))
            {
                Application.Current.Properties["TotalQuestion"] = _total;
            }
            else
            {
                int totalQuestion = int.Parse(Application.Current.Properties["TotalQuestion"].ToString());
                // "TotalQuestion" accumulates like "Score", so the running score never exceeds it.
                _total += totalQuestion;
                Application.Current.Properties["TotalQuestion"] = _total;
            }


            // Writes the properties so the running totals are still there after the app restarts.
            await Application.Current.SavePropertiesAsync();
#region OnlineSave
            try
            {
                MobileServiceInvalidOperationException exception = null;
                try
                {
                    // Any platform other than Android or iOS is sent as "Unknown".
                    string platform = "Unknown";
                    if (Device.RuntimePlatform.Equals("Android"))
                    {
                        platform = AppConstantBase.Online_Os_Android;
                    }
                    else if (Device.RuntimePlatform.Equals("iOS"))
                    {
                        platform = AppConstantBase.Online_Os_IOS;
                    }

                    ScoreOnlineManager sc = new ScoreOnlineManager();
                    // Receives scoreToSave and _total, both already accumulated, plus the app id
                    // passed into the page.
                    await sc.UpdateOnlineData(scoreToSave, _total, platform, _appId);
                }
                catch (MobileServiceInvalidOperationException e)
                {
                    // Held here rather than tracked, so the report is made after the inner try has
                    // finished.
                    exception = e;
                }
                catch (Exception ex)
                {
                    // Any other exception from building or calling the online manager is tracked
                    // at once with the same "sql" tag.
                    Dictionary<string, string> properties = new Dictionary<string, string>
                        {
                        { "sql", "Error" },
                        };

                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, properties);
                }

                // A service failure is reported once, here.
                if (exception != null)
                {
                    Dictionary<string, string> properties = new Dictionary<string, string>
                        {
                        { "sql", "Error" },
                        };

                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception, properties);
                }

            }
            catch (Exception e)
            {
                // Catches anything thrown while the errors above are being reported, so failures
                // in the online step are tracked instead of leaving this async void method.
                Dictionary<string, string> properties = new Dictionary<string, string>
                        {
                        { "sql", "Error" },
                        };

                Microsoft.AppCenter.Crashes.Crashes.TrackError(e, properties);
            }
#endregion
        }

        /// <summary>
        /// Pops this page, then calls the back button handler below, which stops playback and pops
        /// the question page too, so Home lands on the menu.
        /// </summary>
        void OnHomeClicked(object sender, EventArgs args)
        {
            Navigation.PopAsync(false).ConfigureAwait(false);
            OnBackButtonPressed();
        }

        protected override bool OnBackButtonPressed()
        {
            // DependencyService resolves the platform's IAudio implementation, so playback started
            // from this page stops before the page leaves.
            Xamarin.Forms.DependencyService.Get<Bridenex.IAudio>().Stop();
            Navigation.PopAsync(false);

            // Returns whatever the base class decides about the hardware back press, after the pop
            // has already started.
            return base.OnBackButtonPressed();
        }


        
        void OnPlayClicked(object sender, EventArgs args)
        {
            if(Device.RuntimePlatform.Equals("iOS"))
            {
                SongLoad.Color = Color.White;
            }
           
            // The preview to play is the CommandParameter of the tapped image's first gesture
            // recognizer; an image with no recognizers or an empty parameter does nothing.
            IList<IGestureRecognizer> recognizers = ((Image)sender).GestureRecognizers;
            if (recognizers.Count == 0)
                return;
            string preview = ((TapGestureRecognizer)recognizers[0]).CommandParameter.ToString();
            if (string.IsNullOrEmpty(preview))
                return;

            // Created once per page on the first tap with the app's Deezer id.
            if (_deezer == null)
                _deezer = new DeezerRuntime(AppConstantInfo.ApplicationDeezerId, "YOUR_DEEZER_API_KEY");

            // PlayMusic receives the page, the SongLoad indicator, the answers and the message
            // texts, including a fixed English "No internet connection" text, to drive playback
            // and its feedback.
            PlayMusic.PlaySound(this, SongLoad, _deezer, preview,_currentAnswers,_rulesWarning,"No internet connection",_questionPageNotAvailable);



        }

        void OnStopClicked(object sender, EventArgs e)
        {
            PlayMusic.StopSound();
        }

        void OnBuyItem(object sender, EventArgs args)
        {
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Restores the Android background that OnDisappearing removed.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                this.BackgroundImage = _backgroundImage;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (Device.RuntimePlatform.Equals("Android"))
            {
                // While the page is hidden it holds no background image; OnAppearing sets it
                // again.
                this.BackgroundImage = null;
            }
        }
    }
}
