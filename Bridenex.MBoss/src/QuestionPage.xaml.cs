/*
 * Runs a tabbed quiz page that first picks the app name and background from the game title. It
 * then loads a question set asynchronously behind a temporary "Loading" tab and adds one tab per
 * question, each with four answer buttons. Process fills _questionData and _answers from
 * QuestionDisplayManagement.TextQuestions, and Btn_Clicked and Completed later read and update
 * those shared lists. A click records the result on the matching Answer, colors the button and
 * shows an alert. Once the alert closes, Completed moves to the next tab and pushes FinalPageText
 * when every answer is marked.
 */
using Bridenex.MBoss.Core;
using Bridenex.MBoss.V3;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bridenex.MBoss.V2;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Bridenex.MBoss
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionPage : TabbedPage
    {
        /// <summary>
        /// Holds the loaded result; _questionData and _answers below are taken from it and shared
        /// by the click and completion handlers.
        /// </summary>
        private OutPutText _totalData;
        private List<Answer> _answers;
        private List<QuestionMBText> _questionData;
        private bool _isArtist;
        public AppConstant.MusicSelection _musicSel;
        private MBDataSourceItemExtended _currentGame;
        private string _backgroundImage;
        private string _appname;


        public QuestionPage(MBDataSourceItemExtended  currentGame)
        {
            InitializeComponent();

            if (Device.RuntimePlatform.Equals("iOS"))
            {
                NavigationPage.SetHasNavigationBar(this, false);

            }


            // The title is trimmed before matching, so "Rihanna " still selects the Rihanna
            // settings; any unmatched title gets the same values as "Beyonce".
            switch (currentGame.Title.Trim())
            {
                case "Beyonce":
                    _musicSel = AppConstant.MusicSelection.BeyonceMusic;
                    _appname = AppConstant.appNameBeyonce;
                    _backgroundImage = AppConstant.ImageTextPageBackground;
                    break;
                case "Rihanna":
                    _musicSel = AppConstant.MusicSelection.RihannaText;
                    _appname = AppConstant.RihannaKey;
                    _backgroundImage = AppConstant.ImageTextPageBackground;
                    break;
                default:
                    _musicSel = AppConstant.MusicSelection.BeyonceMusic;
                    _appname = AppConstant.appNameBeyonce;
                    _backgroundImage = AppConstant.ImageTextPageBackground;
                    break;
            }



            // This must be set before Process runs, because Process reads IsArtist from it.
            _currentGame = currentGame;
            // Process is async void, so the constructor returns at its first await and the
            // question tabs are added later.
            Process();

        }

        private async void Process()
        {
            // The level passed to TextQuestions is always 0 here.
            byte gameLevel = 0;
            _isArtist = _currentGame.IsArtist;
            string qType1 = AppResources.QuestionPageTypeOFQ1;
            string qType2 = AppResources.QuestionPageTypeOFQ2;
            string qType3 = AppResources.QuestionPageTypeOFQ3;

            string questionWord = AppResources.QuestionPageQuestionWord;

            ActivityIndicator loadingIndicator = new ActivityIndicator();
            loadingIndicator.Color = Color.Blue;

            // The loading tab is added while Children is still empty, so it sits at index 0, which
            // is why RemoveAt(0) removes it once the questions arrive.
            this.Children.Add(new ContentPage
            {
                Title = "Loading",
                Content = loadingIndicator,
                BackgroundColor = Color.Black
            });
            loadingIndicator.IsRunning = true;


            _totalData = await QuestionDisplayManagement.TextQuestions(_appname, _isArtist, gameLevel, questionWord, qType1, qType2, qType3);
            loadingIndicator.IsRunning = false;
            this.Children.RemoveAt(0);


            _questionData = _totalData.TotalData;
            _answers = _totalData.Answers;

            Title = AppResources.QuestionPageQuestionWord;

            // QuestionUI on this object builds the grid for each question from the lists and text
            // resources given here.
            QuestionPageBase pageBase = new QuestionPageBase(this._questionData, _answers, AppResources.RulesWarning, AppResources.QuestionPageAlreadyAnswer, AppResources.QuestionPageGoodAnswer, AppResources.QuestionPageTheAnswerIs, AppResources.QuestionPageBadAnswer, _appname, AppConstant.LogoImage, AppResources.FinalPageName, AppResources.FinalPageTop, AppResources.FinalPageGoodBooba, AppResources.FinalPageBadBooba, AppResources.FinalPageYourScore, AppResources.FinalAppBarHome, AppConstant.ImageFinalPageBackground);
            foreach (var question in _questionData)
            {
                Grid container = pageBase.QuestionUI(question, qType3);


                Button btnAnswer1, btnAnswer2, btnAnswer3, btnAnswer4;

                // The answer buttons live in the third child of the container, a StackLayout on
                // iOS and a Grid elsewhere; the casts expect four Button children in line order.
                if (Device.RuntimePlatform.Equals("iOS"))
                {
                    var stackLayout = container.Children[2] as StackLayout;
                    //Fetch the individual Button elements here from within stackLayout
                    btnAnswer1 = stackLayout.Children[0] as Button;
                    btnAnswer2 = stackLayout.Children[1] as Button;
                    btnAnswer3 = stackLayout.Children[2] as Button;
                    btnAnswer4 = stackLayout.Children[3] as Button;

                }
                else
                {
                    var gridAnswers = container.Children[2] as Grid;
                    btnAnswer1 = gridAnswers.Children[0] as Button;
                    btnAnswer2 = gridAnswers.Children[1] as Button;
                    btnAnswer3 = gridAnswers.Children[2] as Button;
                    btnAnswer4 = gridAnswers.Children[3] as Button;

                }


                // Each lambda captures the current loop question, so button n reports
                // Lines[n].SentenceId together with that question's QuestionId.
                btnAnswer1.Clicked += (sender, e) => { Btn_Clicked(sender, e, question.Lines[0].SentenceId, question.QuestionId); };
                btnAnswer2.Clicked += (sender, e) => { Btn_Clicked(sender, e, question.Lines[1].SentenceId, question.QuestionId); };
                btnAnswer3.Clicked += (sender, e) => { Btn_Clicked(sender, e, question.Lines[2].SentenceId, question.QuestionId); };
                btnAnswer4.Clicked += (sender, e) => { Btn_Clicked(sender, e, question.Lines[3].SentenceId, question.QuestionId); };

                // Android tabs are numbered from one, so QuestionId 0 is titled "1"; iOS tabs use
                // question.Name on white, and other platforms add no tab.
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    this.Children.Add(new ContentPage
                    {
                        Title = (question.QuestionId + 1).ToString(),
                        Content = container,
                        BackgroundImage = _backgroundImage
                    });
                }
                else if (Device.RuntimePlatform.Equals("iOS"))
                {
                    this.Children.Add(new ContentPage
                    {
                        Title = question.Name,
                        Content = container,
                        BackgroundColor = Color.White
                    });
                }


             

            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // On Android the tab background images are set to null when the page disappears; the
            // loop stops at Count - 1, so the last child keeps its image.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                for (int i = 0; i < Children.Count - 1; i++)
                {
                    ((ContentPage)Children[i]).BackgroundImage = null;
                }

            }

        }


        void Btn_Clicked(object sender, EventArgs e, string sentenceId, short questionId)
        {


            Button senderButton = sender as Button;

            // First throws if no Answer has this QuestionIndex, and questionId also indexes
            // _questionData directly, so QuestionId is expected to equal the question's position.
            var currentAnswer = _answers.First(x => x.QuestionIndex == questionId);
            var correctAnswer = _questionData[questionId].ID;


            // A second tap on an answered question only shows the warning and leaves the stored
            // result unchanged.
            if (currentAnswer.IsAnswered)
            {
                DisplayAlert(AppResources.RulesWarning, AppResources.QuestionPageAlreadyAnswer, "Ok");
                return;
            }

            // IsAnswered is set before the alert is shown, so any further tap on this question
            // takes the warning branch above.
            currentAnswer.IsAnswered = true; 
            currentAnswer.IsCorrectAnswer = correctAnswer.Equals(sentenceId);

            if (currentAnswer.IsCorrectAnswer)
            {
                senderButton.BackgroundColor = Color.FromRgb(0, 213, 33);
                // The continuation is scheduled on the current synchronization context, so
                // Completed runs on the UI thread after the alert is dismissed, because it changes
                // CurrentPage and navigates.
                DisplayAlert(AppResources.QuestionPageGoodAnswer, "", "Ok")
                               .ContinueWith((t) => Completed(), TaskScheduler.FromCurrentSynchronizationContext());
            }

            else
            {
                senderButton.BackgroundColor = Color.FromRgb(255, 69, 56);
                // A wrong answer is corrected by appending the Answer's SongName to the resource
                // prefix.
                string correctionMessage = AppResources.QuestionPageTheAnswerIs + " " + currentAnswer.SongName;

                DisplayAlert(AppResources.QuestionPageBadAnswer, correctionMessage, "Ok")
                                 .ContinueWith((t) => Completed(), TaskScheduler.FromCurrentSynchronizationContext());


            }


        }


        async void Completed()
        {
            // Example: with 5 questions, index 3 advances to tab 4, while on index 4 the check 5 <
            // 5 fails and the page stays.
            var currentIndex = Children.IndexOf(CurrentPage);


            if (currentIndex + 1 < _questionData.Count)
            {
                CurrentPage = Children[currentIndex + 1];
            }


            // The final page is pushed only when the count of answered items equals the number of
            // questions, whatever order they were answered in.
            var numberAnswers = _answers.Count(x => x.IsAnswered);
            var numberQuestions = _questionData.Count();
            if (numberAnswers == numberQuestions)
            {
                await Navigation.PushAsync(new FinalPageText(_answers, _appname, AppConstant.LogoImage, AppResources.FinalPageName, AppResources.FinalPageTop, AppResources.FinalPageGoodBooba, AppResources.FinalPageBadBooba, AppResources.FinalPageYourScore, AppResources.FinalAppBarHome, AppConstant.ImageFinalPageBackground));
            }

        }


    }





}
