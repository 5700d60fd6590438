/*
 * Builds the layout for one text quiz question as a four-row grid: the sentence to read, a prompt
 * label taken from questionPageTypeOFQ3, four answer buttons, and an ad banner. The constructor
 * stores the question list, the answer list and the display strings in fields. QuestionUI works
 * only from its arguments and the runtime platform. Android and iOS differ in text color, padding,
 * and how the answer buttons are arranged. The class derives from TabbedPage, but QuestionUI
 * returns a plain Grid that the caller must place as page content.
 */
using Xamarin.Forms;
using Bridenex.MBoss.V2;
using System.Collections.Generic;
using Plugin.Connectivity;

using Bridenex.MBoss.V3;



namespace Bridenex.MBoss
{
    public class QuestionPageBase: TabbedPage
    {
        private List<Answer> _answers;
        private List<QuestionMBText> _questionData;
        /// <summary>
        /// Display strings supplied through the constructor and kept for the lifetime of the page.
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
        /// Stores each argument as given; the lists are kept by reference, so changes the caller
        /// makes to them afterwards show through these fields.
        /// </summary>
        public QuestionPageBase(List<QuestionMBText> questionData, List<Answer> answers, string rulesWarning, string questionPageAlreadyAnswer, string questionPageGoodAnswer, string questionPageTheAnswerIs, string questionPageBadAnswer, string appConstantappName, string appConstantLogoImage, string finalPageName, string finalPageTop, string finalPageGoodBooba, string finalPageBadBooba, string finalPageYourScore, string finalAppBarHome, string appConstantImageFinalPageBackground)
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
        /// question.AnswerLine must have at least four entries, because indexes 0 to 3 are read
        /// directly. questionPageTypeOFQ3 becomes the prompt label shown above the answers.
        /// </summary>
        public Grid QuestionUI(QuestionMBText question, string questionPageTypeOFQ3)
        {
            // The ARGB hex gives a gray at alpha 0x99 (about 60% opaque). A height of 50 with
            // Start keeps each button from stretching to fill its row or stack slot.
            Button btnValue0 = new Button();
            btnValue0.Text = question.AnswerLine[0];
            btnValue0.BorderWidth = 2;
            btnValue0.CornerRadius = 1;
            btnValue0.BorderColor = Color.White;
            btnValue0.TextColor = Color.White;
            btnValue0.BackgroundColor = Color.FromHex("998A8B8D");
            btnValue0.HeightRequest = 50;
            btnValue0.VerticalOptions = LayoutOptions.Start;

            // Same styling as btnValue0, showing the second answer line.
            Button btnValue1 = new Button();
            btnValue1.Text = question.AnswerLine[1];
            btnValue1.BorderWidth = 2;
            btnValue1.CornerRadius = 1;
            btnValue1.BorderColor = Color.White;
            btnValue1.TextColor = Color.White;
            btnValue1.BackgroundColor = Color.FromHex("998A8B8D");
            btnValue1.HeightRequest = 50;
            btnValue1.VerticalOptions = LayoutOptions.Start;

            // Same styling, showing the third answer line.
            Button btnValue2 = new Button();
            btnValue2.Text = question.AnswerLine[2];
            btnValue2.BorderWidth = 2;
            btnValue2.CornerRadius = 1;
            btnValue2.BorderColor = Color.White;
            btnValue2.TextColor = Color.White;
            btnValue2.BackgroundColor = Color.FromHex("998A8B8D");
            btnValue2.HeightRequest = 50;
            btnValue2.VerticalOptions = LayoutOptions.Start;

            // Same styling, showing the fourth answer line.
            Button btnValue3 = new Button();
            btnValue3.Text = question.AnswerLine[3];
            btnValue3.BorderWidth = 2;
            btnValue3.CornerRadius = 1;
            btnValue3.BorderColor = Color.White;
            btnValue3.TextColor = Color.White;
            btnValue3.BackgroundColor = Color.FromHex("998A8B8D");
            btnValue3.HeightRequest = 50;
            btnValue3.VerticalOptions = LayoutOptions.Start;


            // Rows 0 and 2 split the height left after the Auto prompt row and the 50 banner row
            // in the ratio 0.5 : 1. For example, 600 left over gives 200 for the sentence and 400
            // for the answers.
            Grid grdContent = new Grid
            {
                VerticalOptions = LayoutOptions.Fill,
                RowDefinitions = {
                    new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) }
                    ,new RowDefinition { Height = GridLength.Auto }
                    ,new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                    ,new RowDefinition { Height = new GridLength(50, GridUnitType.Absolute) }
                }

            };

            // Four equal star rows; the Android branch places this grid in row 2, so each button
            // sits at the top of its own quarter.
            Grid grdQuestions = new Grid
            {
                Padding = new Thickness(12,0),
                VerticalOptions = LayoutOptions.Fill,
                RowDefinitions = {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };

            
           //Children
            grdQuestions.Children.Add(btnValue0, 0, 0);
            grdQuestions.Children.Add(btnValue1, 0, 1);
            grdQuestions.Children.Add(btnValue2, 0, 2);
            grdQuestions.Children.Add(btnValue3, 0, 3);
           
            // The sentence is wrapped in a ScrollView so long text scrolls inside row 0 instead of
            // growing the grid. On Android the text is white.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                grdContent.Children.Add(new ScrollView
                {
                    Padding = new Thickness(12,0),
                    Content = new Label { FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),  Text = question.Sentence, TextColor = Color.White},
                }, 0, 0);

                //Questiontitle
                grdContent.Children.Add(new StackLayout
                {
                    Padding = new Thickness(12, 0),
                    Children =
                    {
                        new Label { Text = questionPageTypeOFQ3,TextColor = Color.White},
                    }
                }, 0, 1);

                grdContent.Children.Add(grdQuestions, 0, 2);



            }
            else if (Device.RuntimePlatform.Equals("iOS"))
            {
                // On iOS the text is black with 30 of top padding, and the fill options let the
                // label take the full scroll area.
                grdContent.Children.Add(new ScrollView
                {
                    Padding = new Thickness(6, 30, 6, 0),
                    Content = new Label
                    {
                        FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                        Text = question.Sentence,
                        VerticalOptions = LayoutOptions.Fill,
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalTextAlignment = TextAlignment.Start,
                        TextColor = Color.Black
                        },
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill
                }, 0, 0);

                //Questiontitle
                grdContent.Children.Add(new StackLayout
                 {
                     Padding = new Thickness(12, 0, 12, 0),
                     Children =
                     {
                     new Label { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)), Text = questionPageTypeOFQ3},
                     }
                 }, 0, 1);

                // On iOS the buttons are stacked at their 50 height instead of spread over four
                // equal rows. Four buttons use 4×50 + 3×8 spacing = 224, plus 12 top padding =
                // 236, counted from the top of row 2.
                grdContent.Children.Add(new StackLayout
                {
                    Padding = new Thickness(12,12,12,0),
                    
                    Spacing = 8,
                    Children =
                    {
                        btnValue0
                        ,btnValue1
                        ,btnValue2
                        ,btnValue3
                    }

                }, 0, 2);
            }


            // The 320 by 50 banner goes in row 3, whose fixed height of 50 matches it. It is added
            // on every platform, including those outside both branches.
            grdContent.Children.Add(new AdBanner {
                WidthRequest =320,
                HeightRequest = 50
            }, 0, 3);

            // The grid is new on each call, so reusing it for another question means calling
            // QuestionUI again.
            return grdContent;
        }

    }
}
