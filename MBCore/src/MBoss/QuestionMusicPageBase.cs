/*
 * Builds the Xamarin.Forms layout for one music quiz question as a five-row grid: an activity
 * indicator on top, then a strip with play, stop and parental images, then the question title,
 * then four answer buttons, and an ad banner at the bottom. The constructors only store the
 * question list, the answer list and the display strings in fields. QuestionUI builds every view
 * from its question argument and the runtime platform, and it creates new views on each call.
 * Android and iOS get the same rows but different padding around the audio strip.
 */
using System.Collections.Generic;
using Bridenex.MBoss.V2;
using Bridenex.MBoss.V3;
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    public class QuestionMusicPageBase
    {
        private List<Answer> _answers;
        private List<QuestionMBMusic> _questionData;
        /// <summary>
        /// Display strings set only by the full constructor; the two-argument constructor leaves
        /// every one of them null.
        /// </summary>
        private string _rulesWarning;
        private string _questionPageAlreadyAnswer;
        private string _questionPageGoodAnswer;
        private string _questionPageTheAnswerIs;
        private string _questionPageBadAnswer;
        private string _appConstantappName;
        private string _appConstantLogoImage;
        private string _finalPageName;
        private string _finalPageTop;
        private string _finalPageGoodBooba;
        private string _finalPageBadBooba;
        private string _finalPageYourScore;
        private string _finalAppBarHome;
        private string _appConstantImageFinalPageBackground;

        /// <summary>
        /// Stores each argument as given; the two lists are kept by reference, so later changes the
        /// caller makes to them are visible through these fields.
        /// </summary>
        public QuestionMusicPageBase(List<QuestionMBMusic> questionData, List<Answer> answers, string rulesWarning, string questionPageAlreadyAnswer, string questionPageGoodAnswer, string questionPageTheAnswerIs, string questionPageBadAnswer, string appConstantappName, string appConstantLogoImage, string finalPageName, string finalPageTop, string finalPageGoodBooba, string finalPageBadBooba, string finalPageYourScore, string finalAppBarHome, string appConstantImageFinalPageBackground)
        {
            _questionData = questionData;
            _answers = answers;
            _rulesWarning = rulesWarning;
            _questionPageAlreadyAnswer = questionPageAlreadyAnswer;
            _questionPageGoodAnswer = questionPageGoodAnswer;
            _questionPageTheAnswerIs = questionPageTheAnswerIs;
            _questionPageBadAnswer = questionPageBadAnswer;
            _appConstantappName = appConstantappName;
            _appConstantLogoImage = appConstantLogoImage;
            _finalPageName = finalPageName;
            _finalPageTop = finalPageTop;
            _finalPageGoodBooba = finalPageGoodBooba;
            _finalPageBadBooba = finalPageBadBooba;
            _finalPageYourScore = finalPageYourScore;
            _finalAppBarHome = finalAppBarHome;
            _appConstantImageFinalPageBackground = appConstantImageFinalPageBackground;
        }

        /// <summary>
        /// Sets only the question and answer lists, so every string field stays null when an
        /// instance is made this way.
        /// </summary>
        public QuestionMusicPageBase(List<QuestionMBMusic> questionData, List<Answer> answers)
        {
            _questionData = questionData;
            _answers = answers;
        }

        /// <summary>
        /// Returns a new grid for one question, which the caller must place in a page itself.
        /// question.AnswerLine must hold at least four entries, because indexes 0 to 3 are read
        /// directly. questionPageTypeOFQ3 is not read on this path.
        /// </summary>
        public Grid QuestionUI(QuestionMBMusic question, string questionPageTypeOFQ3)
        {
            // Placed in row 0; IsRunning is never set here, so it stays idle unless the caller
            // finds and starts it.
            ActivityIndicator activityIndicatorMusic = new ActivityIndicator();

            // Images load from embedded resources by manifest name, so each file must be embedded
            // in the assembly under exactly this name.
            Image imgPlay = new Image { Source = ImageSource.FromResource("Bridenex.MBoss.Images.play-96.png") };
            Image imgStop = new Image { Source = ImageSource.FromResource("Bridenex.MBoss.Images.stop-96.png") };

            TapGestureRecognizer tgrPlay = new TapGestureRecognizer();
            imgPlay.GestureRecognizers.Add(tgrPlay);
            TapGestureRecognizer tgrStop = new TapGestureRecognizer();
            imgStop.GestureRecognizers.Add(tgrStop);

            Image imgValueParental = new Image { Source = ImageSource.FromResource("Bridenex.MBoss.Images.parental.jpg") };

            // The 8-digit hex is ARGB: alpha 0x99 (153 of 255, about 60% opaque) over gray 8A8B8D.
            // HeightRequest 50 with Start keeps the button 50 high at the top of its row instead
            // of stretching to fill the row.
            Button btnValue0 = new Button();
            btnValue0.Text = question.AnswerLine[0];
            btnValue0.BorderWidth = 2;
            btnValue0.CornerRadius = 1;
            btnValue0.BorderColor = Color.White;
            btnValue0.BackgroundColor = Color.FromHex("998A8B8D");
            btnValue0.HeightRequest = 50;
            btnValue0.VerticalOptions = LayoutOptions.Start;
            btnValue0.TextColor = Color.White;

            // Same styling as btnValue0, showing the second answer line.
            Button btnValue1 = new Button();
            btnValue1.Text = question.AnswerLine[1];
            btnValue1.BorderWidth = 2;
            btnValue1.CornerRadius = 1;
            btnValue1.BorderColor = Color.White;
            btnValue1.BackgroundColor = Color.FromHex("998A8B8D");
            btnValue1.HeightRequest = 50;
            btnValue1.VerticalOptions = LayoutOptions.Start;
            btnValue1.TextColor = Color.White;

            // Same styling, showing the third answer line.
            Button btnValue2 = new Button();
            btnValue2.Text = question.AnswerLine[2];
            btnValue2.BorderWidth = 2;
            btnValue2.CornerRadius = 1;
            btnValue2.BorderColor = Color.White;
            btnValue2.BackgroundColor = Color.FromHex("998A8B8D");
            btnValue2.HeightRequest = 50;
            btnValue2.VerticalOptions = LayoutOptions.Start;
            btnValue2.TextColor = Color.White;

            // Same styling, showing the fourth answer line.
            Button btnValue3 = new Button();
            btnValue3.Text = question.AnswerLine[3];
            btnValue3.BorderWidth = 2;
            btnValue3.CornerRadius = 1;
            btnValue3.BorderColor = Color.White;
            btnValue3.BackgroundColor = Color.FromHex("998A8B8D");
            btnValue3.HeightRequest = 50;
            btnValue3.VerticalOptions = LayoutOptions.Start;
            btnValue3.TextColor = Color.White;

            // iOS moves the whole content down by 65 units of top padding. Android and any other
            // platform keep 0.
            int padding = 0;
            if (Device.RuntimePlatform.Equals("Android"))
            {
                padding = 0;
            }
            else if (Device.RuntimePlatform.Equals("iOS"))
                padding = 65;

            // Star rows share whatever height is left after the Auto title row and the fixed 50
            // banner row, in the ratio 0.1 : 0.3 : 1. For example, with 700 left over, rows 0, 1
            // and 3 get 50, 150 and 500.
            Grid grdContent = new Grid
            {
                Padding = new Thickness(0, padding, 0, 0),
                VerticalOptions = LayoutOptions.Fill,
                RowDefinitions = {
                    new RowDefinition { Height = new GridLength(0.1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(50, GridUnitType.Absolute) }
                }

            };


            // Four equal star rows each get a quarter of the height. In a 400-high grid each row
            // is 100, and each 50-high button sits at the top of its row with 50 free below it.
            Grid grdQuestion = new Grid
            {
                VerticalOptions = LayoutOptions.Fill,
                Padding = new Thickness(12, 0),
                RowDefinitions = {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };

            grdQuestion.Children.Add(btnValue0, 0, 0);
            grdQuestion.Children.Add(btnValue1, 0, 1);
            grdQuestion.Children.Add(btnValue2, 0, 2);
            grdQuestion.Children.Add(btnValue3, 0, 3);


            // Column widths split the width left after 12 right padding in the ratio 1 : 0.4 : 1.5
            // : 0.6 (total 3.5). For example, 350 gives 100 for play, 40 for stop, 150 for the
            // parental image and 60 empty.
            Grid grdTryAudio = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 12, 0),
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(1,GridUnitType.Star) }
                ,   new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) }
                ,   new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) }
                ,   new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) }

                }
            };


            // On Android the audio strip goes straight into row 1. On a platform that is neither
            // Android nor iOS, neither branch runs and only the banner is added.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                grdTryAudio.Children.Add(imgPlay, 0, 0);
                grdTryAudio.Children.Add(imgStop, 1, 0);
                grdTryAudio.Children.Add(imgValueParental, 2, 0);

                grdContent.Children.Add(activityIndicatorMusic, 0, 0);
                grdContent.Children.Add(grdTryAudio, 0, 1);
                //Question Title 
                grdContent.Children.Add(new StackLayout
                {
                    Padding = new Thickness(12, 0),
                    Children =
                    {
                        new Label { Text = question.NameOfQuestion,TextColor = Color.White},
                    }
                }, 0, 2);

                grdContent.Children.Add(grdQuestion, 0, 3);

            }
            else if (Device.RuntimePlatform.Equals("iOS"))
            {
                // Same image placement as on Android. Here the strip is wrapped in a StackLayout
                // with 12 padding on each side, so together with grdTryAudio's own 12 right
                // padding the strip ends 24 from the right edge.
                grdTryAudio.Children.Add(imgPlay, 0, 0);
                grdTryAudio.Children.Add(imgStop, 1, 0);
                grdTryAudio.Children.Add(imgValueParental, 2, 0);

                grdContent.Children.Add(activityIndicatorMusic, 0, 0);


                grdContent.Children.Add(new StackLayout
                {
                    Padding = new Thickness(12, 0, 12, 0),
                    Children =
                    {
                        grdTryAudio
                    }
                }, 0, 1);

                //Questiontitle
                grdContent.Children.Add(new StackLayout
                {
                    Padding = new Thickness(12, 0, 12, 0),
                    Children =
                    {
                        new Label { Text = question.NameOfQuestion,TextColor = Color.White},
                    }
                }, 0, 2);

                //question
                grdContent.Children.Add(grdQuestion, 0, 3);
            }


            // The 320 by 50 banner goes in row 4, whose fixed height of 50 matches its requested
            // height.
            grdContent.Children.Add(new AdBanner {
                WidthRequest =320,
                HeightRequest = 50
            }, 0, 4);


            // The caller receives the whole tree, including the tap recognizers attached to the
            // play and stop images.
            return grdContent;
        }

       
    }
}
