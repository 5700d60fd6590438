/*
 * Builds a tabbed music quiz from a selected game, with one tab per question, and handles
 * play/stop audio taps, answer checking and the end-of-quiz flow. The constructor picks the music
 * selection and app name from the game title and decides whether the game is already paid for. It
 * then starts the asynchronous Process, which loads the questions and wires each tab's buttons.
 * Answer taps record results in the shared _answers list and call Completed, which moves to the
 * next tab. Once every question is answered, Completed either opens the final page or offers a
 * purchase through DialogReponse, which then pops this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bridenex.MBoss.V3;
using Bridenex.MBoss.V2;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using Bridenex.MBoss.Core;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Microsoft.AppCenter.Crashes;
using Deezer.Api;

namespace Bridenex.MBoss
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionMusicPage : TabbedPage
    {
        #region variables

        /// <summary>
        /// Question set and answer list returned by the loader; Process splits it into
        /// _questionData and _answers.
        /// </summary>
        private OutPutMusic _totalData;
        private List<Answer> _answers;
        private List<QuestionMBMusic> _questionData;
        /// <summary>
        /// True when no purchase key applies or the stored purchase flag is "True"; together with
        /// _isPayable it decides the question limit and the end-of-quiz branch.
        /// </summary>
        private bool _isPayed;
        private bool _isPayable;
        private bool _isArtist;
        private MBDataSourceItemExtended _currentGame;
        public AppConstant.MusicSelection _musicSel;
        private DeezerRuntime _deezer;
        private IAudio _currentAudio;
        private string _backgroundImage;
        private string _appname;
        #endregion

        #region constructor
        public QuestionMusicPage (MBDataSourceItemExtended currentGame)
		{
            InitializeComponent ();

            // The title is trimmed before matching, and any title not listed falls into the shared
            // RnB/default branch, so an unknown game plays as RnB.
            switch (currentGame.Title.Trim())
            {
                case "RnB":
                default:
                    _musicSel = AppConstant.MusicSelection.RnB;
                    _appname = AppConstant.appNameRnB;
                    _backgroundImage = AppConstant.ImageMusicPageBackground;
                    break;
                case "2000's":
                    _musicSel = AppConstant.MusicSelection.RnB2000;
                    _appname = AppConstant.appNameRnB2000;
                    _backgroundImage = AppConstant.ImageMusicPageBackground;
                    break;
                case "90's":
                    _musicSel = AppConstant.MusicSelection.RnB90;
                    _appname = AppConstant.appNameRnB90;
                    _backgroundImage = AppConstant.ImageMusicPageBackground;
                    break;
                case "Rihanna":
                    _musicSel = AppConstant.MusicSelection.RihannaMusic;
                    _appname = AppConstant.appNameRihanna;
                    _backgroundImage = AppConstant.ImageMusicPageBackground;
                    break;
            }

            Analytics.TrackEvent("Selected game: " + _appname, null);

            // Deezer runtime handed to PlayMusic.PlaySound for every play tap on this page.
            _deezer = new DeezerRuntime(AppConstantInfo.ApplicationDeezerId, "YOUR_DEEZER_APP_SECRET");

            _isArtist = currentGame.IsArtist;
            _isPayable = currentGame.IsBuyMusic;
            _currentAudio = DependencyService.Get<IAudio>();
            //Buying option
            var appBuyKey = GetAppBuyingKey();

            // Selections without a purchase key count as paid, so Process loads them with no
            // limit.
            if (string.IsNullOrEmpty(appBuyKey))
            {
                _isPayed = true;
            }
            else
            {

                GetPayed(appBuyKey);
            }

    
            // Process is async void, so the constructor returns while questions are still loading;
            // the tabs appear when the load completes.
            Process();

        }

        /// <summary>
        /// Reads the flag DialogReponse stores under the same key; a missing key leaves _isPayed
        /// false, and any stored value other than "True" sets it false.
        /// </summary>
        private async void GetPayed(string appkey)
        {
            if (Application.Current.Properties.ContainsKey(appkey))
            {
                _isPayed =  Application.Current.Properties[appkey].ToString() == "True" ? true : false;
                   
            }
        }

        #endregion

        #region Process and initial steps
         private async void Process()
        {
          if(Device.RuntimePlatform.Equals("iOS"))
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }

            var ui1Text = AppResources.QuestionPageTypeOFQ1;
            var ui2Text = AppResources.QuestionPageTypeOFQ2;
            var ui3Text = AppResources.QuestionPageTypeOFQ3;
            var questionWord = AppResources.QuestionPageQuestionWord;

            // A limit of 0 is passed when the game is free or already bought; an unpaid payable
            // game gets 4, and the limit is passed to MusicQuestions.
            byte limit = 0;

            if (_isPayable && !_isPayed)
            {
                limit = 4;
            }

            ActivityIndicator loadingIndicator = new ActivityIndicator();
            loadingIndicator.Color = Color.Blue;
            // A temporary "Loading" tab is the only child while the questions load, which is why
            // index 0 is removed afterwards.
            Children.Add(new ContentPage { Title = "Loading", Content = loadingIndicator, BackgroundColor = Color.Black });
            loadingIndicator.IsRunning = true;
            _totalData = await QuestionDisplayManagement.MusicQuestions(_appname, _isArtist,limit, questionWord, ui1Text, ui2Text, ui3Text );

            loadingIndicator.IsRunning = false;
            Children.RemoveAt(0);

            _questionData = _totalData.TotalData;
            _answers = _totalData.Answers;

            Title = AppResources.QuestionPageQuestionWord;
            // pageBase receives the same list instances as this page, so answers marked here are
            // the ones the final page later receives.
            var pageBase = new QuestionMusicPageBase(_questionData,_answers);
                      
             foreach (var question in _questionData)
            {
                var ui = pageBase.QuestionUI(question,ui3Text);

                // The layout from QuestionUI is read by position: child 0 is the activity
                // indicator and child 3 is the grid of four answer buttons.
                var indicator = ui.Children[0] as ActivityIndicator;

                Grid grdTryAudio;

                // On iOS the play/stop grid is nested as the first child of a StackLayout at
                // position 1; on other platforms it sits directly at position 1.
                if (Device.RuntimePlatform.Equals("iOS"))
                {
                    var topUI = ui.Children[1] as StackLayout;
                    grdTryAudio = topUI.Children[0] as Grid;
                }
                else
                {
                    grdTryAudio = ui.Children[1] as Grid;
                }

                               
                 var grdQuestion = ui.Children[3] as Grid;

                // The play image is child 0 and the stop image is child 1 of the audio grid.
                var imgPlay = grdTryAudio.Children[0] as Image;
                var imgStop = grdTryAudio.Children[1] as Image;
                var tgrPlay = new TapGestureRecognizer();
                 
                // The foreach variable is fresh on each pass, so each handler keeps its own
                // question's ID and indicator.
                tgrPlay.Tapped += (sender, e) => {
                    btnPlay_Clicked(sender, e, question.ID, indicator);
                };

                imgPlay.GestureRecognizers.Add(tgrPlay);

                var tgrStop = new TapGestureRecognizer();
                tgrStop.Tapped += btnStop_Clicked;

                imgStop.GestureRecognizers.Add(tgrStop);

                // Each question needs at least four Lines, one per button, or the handlers below
                // fail when tapped.
                var btnAnswer1 = grdQuestion.Children[0] as Button;
                var btnAnswer2 = grdQuestion.Children[1] as Button;
                var btnAnswer3 = grdQuestion.Children[2] as Button;
                var btnAnswer4 = grdQuestion.Children[3] as Button;

                btnAnswer1.Clicked += (sender, e) => {
                    Btn_Clicked(sender, e, question.Lines[0].SongId, question.QuestionId);
                };
                btnAnswer2.Clicked += (sender, e) => {
                    Btn_Clicked(sender, e, question.Lines[1].SongId, question.QuestionId);
                };
                btnAnswer3.Clicked += (sender, e) => {
                    Btn_Clicked(sender, e, question.Lines[2].SongId, question.QuestionId);
                };
                btnAnswer4.Clicked += (sender, e) => {
                    Btn_Clicked(sender, e, question.Lines[3].SongId, question.QuestionId);
                };

               
                
                // Android tabs are numbered from QuestionId + 1, so question 0 shows "1"; iOS tabs
                // use the question name. Other platforms get no tab.
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    Children.Add(new ContentPage { Title = (question.QuestionId + 1).ToString(), Content = ui, BackgroundImage = _backgroundImage});
                }
                    
                else if (Device.RuntimePlatform.Equals("iOS"))
                {
                    Children.Add(new ContentPage { Title = question.Name, Content = ui, BackgroundColor = Color.White });

                }

            }
        }
        #endregion

        #region Methods
        protected  override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // On Android this clears the background image of every tab before the last one in
            // Children.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                for (int i = 0; i < Children.Count -1; i++)
                {
                    var content = (ContentPage)Children[i];
                    content.BackgroundImage = null;
                }
              
            }
        }
        #endregion

        #region PlayStop
        /// <summary>
        /// val is the question's ID, which PlayMusic uses with _questionData to choose what to
        /// play; the indicator shows progress on that tab.
        /// </summary>
        private void btnPlay_Clicked(object sender, EventArgs e, string val, ActivityIndicator ind)
        {
            PlayMusic.PlaySound(this, ind, _deezer, val, _questionData, AppResources.RulesWarning, AppResources.InternetMessage, AppResources.QuestionPageNotAvailable);
        }
             

        private void btnStop_Clicked(object sender, EventArgs e)
        {
            PlayMusic.StopSound();
        }
        #endregion

        #region ReponseDynamic
        private void Btn_Clicked(object sender, EventArgs e, string songId, short questionId)
        {
            Button button = sender as Button;
            // First throws if no answer has this QuestionIndex; _questionData is indexed by the
            // same questionId, so QuestionId is expected to equal the question's list position.
            var answer = _answers.First(x => x.QuestionIndex == questionId);
            // The question's ID is the correct song; the tapped line's SongId is compared against
            // it.
            var songID = _questionData[questionId].ID;
    

            // A second tap on an answered question only shows a warning and leaves the score and
            // colours unchanged.
            if (answer.IsAnswered)
            {
                DisplayAlert(AppResources.RulesWarning, AppResources.QuestionPageAlreadyAnswer, "Ok");

                return;
            }

            answer.IsAnswered = true;
            answer.IsCorrectAnswer = songID.Equals(songId);

            if (answer.IsCorrectAnswer)
            {
                button.BackgroundColor = Color.FromRgb(0, 213, 33);
                // Completed runs after the alert is dismissed and is sent back to the UI context,
                // since it changes CurrentPage.
                DisplayAlert(AppResources.QuestionPageGoodAnswer, "", "Ok").ContinueWith( t => {
                  
                    Completed();
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                button.BackgroundColor = Color.FromRgb(255, 69, 56);
               
                // A wrong answer reveals the correct artist and song taken from the answer record.
                var message = (AppResources.QuestionPageTheAnswerIs + " " + answer.DisplayArtist + " - " + answer.SongName);
                DisplayAlert(AppResources.QuestionPageBadAnswer, message, "Ok").ContinueWith(t => {
                    Completed();
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }

        }
        #endregion

        #region Completed and after
        /// <summary>
        /// Moves to the next tab after each answer and, once every answer is marked, chooses
        /// between the final page and the purchase offer.
        /// </summary>
        async void Completed()
        {
            var actual = Children.IndexOf(CurrentPage);

            // With 5 questions and tab index 2 showing, 3 < 5, so audio stops and tab 3 opens; on
            // the last tab nothing moves.
            if(actual + 1 < _questionData.Count)
            {
                DependencyService.Get<IAudio>().Stop();
                CurrentPage = Children[actual + 1];
            }

            var answeredQuestion = _answers.Count(x => x.IsAnswered);
            var totalQuestion = _questionData.Count();

            // Completion is checked by count, so answering the questions out of order still ends
            // the quiz.
            if (answeredQuestion == totalQuestion)
            {
                DependencyService.Get<IAudio>().Stop();

                if (_isPayable && !_isPayed)
                {
                    // ContinueWith wraps the alert task in a second task; awaiting twice yields
                    // the bool from the Buy/Cancel dialog.
                    var reponse = await await DisplayAlert("", AppResources.QuestionMusicPageFree, AppResources.AppBarBuy, AppResources.QuestionPageBuyCancel).ContinueWith(t => {
                        return t;
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                    DialogReponse(reponse);
                }
                else if (_isPayable && _isPayed)
                {

                    GoToFinal();

                }
                else if (_isPayable == false)
                {
                   
                        GoToFinal();
                   
                }
            }
        }

        async void GoToFinal()
        {
            // The final page receives the answer list filled in by Btn_Clicked, along with the
            // localized texts and images it shows.
            await Navigation.PushAsync(new FinalPageMusic(_answers,
                                                                AppResources.FinalPageName,
                                                                AppResources.FinalPageTop,
                                                                AppResources.FinalPageGoodBooba,
                                                                AppResources.FinalPageBadBooba,
                                                                AppResources.FinalPageYourScore,
                                                                AppResources.FinalAppBarHome,
                                                                AppConstant.ImageFinalPageBackground,
                                                                AppConstant.LogoImage,
                                                                AppResources.RulesWarning,
                                                                AppResources.QuestionPageNotAvailable, AppConstant.Online_appId));
        }

        /// <summary>
        /// Only the 90's and 2000's selections have purchase keys; every other selection returns an
        /// empty string, which the constructor treats as already paid.
        /// </summary>
        private string GetAppBuyingKey()
        {
           var appKey = string.Empty;

            switch (_musicSel)
            {
                case AppConstant.MusicSelection.RnB90:

                    appKey = "rb90";
                    break;
                case AppConstant.MusicSelection.RnB2000:

                    appKey = "rb00";
                    break;

                default:
                    appKey = string.Empty;
                    break;

            }

            return appKey;
        }
        
        /// <summary>
        /// reponse is true when the user picked Buy. Every path ends by popping this page, so a new
        /// purchase only takes effect the next time the page is built.
        /// </summary>
        async void DialogReponse(bool reponse)
        {
            if (reponse)
            {
                //Send Analytics
                Analytics.TrackEvent("Try to buy", null);

                var appBuyKey = GetAppBuyingKey();
                //Doing the short way not using the  helper mechanism
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    // The outcome is stored as "True" or "False" under the purchase key, which
                    // GetPayed reads when the page is next opened.
                    try
                    {
                        await DependencyService.Get<IIAPService>().Purchase(appBuyKey);
                        Application.Current.Properties[appBuyKey] = "True";
                    }
                    catch (Exception ex)
                    {
                        Application.Current.Properties[appBuyKey] = "False";
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    }
                }
                else if (Device.RuntimePlatform.Equals("iOS"))
                {
                    var billing = CrossInAppBilling.Current;

                    try
                    {
                        var connected = await billing.ConnectAsync(ItemType.InAppPurchase);
                        // Without a store connection the user is warned and the page is popped;
                        // the finally block still disconnects.
                        if (!connected)
                        {
                            //Internet problem
                            await DisplayAlert(AppResources.RulesWarning, AppResources.InternetMessage, "Ok").ContinueWith(t => {
                                return t;
                            }, TaskScheduler.FromCurrentSynchronizationContext());

                            await Navigation.PopAsync(true);
                            return;
                        }

                        DependencyService.Get<IInAppBillingVerifyPurchase>();

                        //try to purchase item
                        var purchase = await billing.PurchaseAsync(appBuyKey, ItemType.InAppPurchase, "apppayload", null);
                        // A null purchase stores nothing, so the previous flag, if any, is kept.
                        if (purchase != null)
                        {
                            //Purchased, we can verify and consume the purchase
                            var id = purchase.Id;
                            var token = purchase.PurchaseToken;
                            var state = purchase.State;
                            //Save in app local storage

                            Application.Current.Properties[appBuyKey] = "True";
                        }
                }
                catch (Plugin.InAppBilling.Abstractions.InAppBillingPurchaseException purchaseEx)
                {

                    // Errors not listed below leave the message empty, and it is still sent with
                    // the error report.
                    var message = string.Empty;
                    //Switch on Error Codes: https://developer.xamarin.com/guides/cross-platform/drm/in-app-purchasing/in-app-purchasing-error-ref/
                    switch (purchaseEx.PurchaseError)
                    {
                        case PurchaseError.AppStoreUnavailable:
                            message = "Currently the app store seems to be unavailble. Try again later.";
                            break;

                        case PurchaseError.BillingUnavailable:
                            message = "Billing seems to be unavailable, please try again later.";
                            break;

                        case PurchaseError.PaymentInvalid:
                            message = "Payment seems to be invalid, please try again.";
                            break;

                        case PurchaseError.PaymentNotAllowed:
                            message = "Payment does not seem to be enabled/allowed, please try again.";
                            break;
                    }

                    Application.Current.Properties[appBuyKey] = "False";

                    var parameters = new Dictionary<string, string> { { "message", message } };
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(purchaseEx, parameters);
                }
                catch (Exception ex)
                {
                    //Left the app back in the correct state
                    Application.Current.Properties[appBuyKey] = "False";

                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                }
                finally
                {
                    // Disconnect runs on success, on failure and on the early return above.
                    await CrossInAppBilling.Current.DisconnectAsync();
                }
                }

                // Reached after either platform's purchase attempt, whatever its outcome.
                await Navigation.PopAsync(true);


            }
            else
            {
                // Choosing Cancel just leaves the page without changing the stored flag.
                await Navigation.PopAsync(true);
             }


         }
        #endregion
        
    }

}
