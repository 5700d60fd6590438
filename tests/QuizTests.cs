/*
 * End-to-end tests that launch the app, drive it with `Screen` taps and alert answers, and check
 * pages, button colours, preview playback and the score rows stored through the class-wide
 * `BackendFixture`. `Start` opens a game from a menu row, answers the Music/Lyrics prompt when one
 * is expected, and waits until the tabbed quiz has real tabs. `BuyPrompt` plays the three free
 * questions of an unbought game. `SongOfLine` and `PlayedSong` find the correct answer by matching
 * the shown lyric, or the playing preview's file name, against static question pools. Every read
 * of UI state goes through `app.Run`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Gms.Ads;
using Android.Media;
using Bridenex.MBoss;
using Bridenex.MBoss.Core;
using Bridenex.MBoss.V2;
using mbossService.DataObjects;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Bridenex.Tests
{
    public class QuizTests : IClassFixture<BackendFixture>
    {
        /// <summary>
        /// The `TotalQuestion` lists of generators built with an empty name and level 0 act as
        /// lookup pools for `SongOfLine` and `PlayedSong`. Those lookups use `Single`, so each
        /// lyric or song id must occur exactly once in them.
        /// </summary>
        static readonly List<Songline> Songs = new QuestionManagementMusic("", 0, false).TotalQuestion;
        static readonly List<Textline> Lines = new QuestionManagementText("", 0, false).TotalQuestion;
        /// <summary>
        /// This fixture is shared by every test in the class; `Scores()` returns the score rows the
        /// app has uploaded.
        /// </summary>
        readonly BackendFixture _backend;

        public QuizTests(BackendFixture backend)
        {
            _backend = backend;
        }

        [Fact]
        public void LyricsRoundsPlayToTheFinalPageAndKeepTheScore()
        {
            var app = LaunchTests.Menu();
            // The user guid is the key used to find this player's row among the backend scores.
            var guid = (string)app.Properties["UserGuid"];

            // Menu row 5, with `music: false`, answers the prompt with its cancel button, which is
            // "Lyrics"; the round has ten tabs titled 1 to 10.
            var quiz = Start<QuestionPage>(app, 5, music: false);
            Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), app.Run(() => quiz.Children.Select(c => c.Title).ToList()));
            Assert.Equal(4, app.Buttons().Count);

            var right = SongOfLine(app);
            var wrong = app.Buttons().First(b => b != right);
            Screen.Tap(wrong);
            // A wrong tap shows an alert naming the correct song and turns the tapped button red
            // (255, 69, 56).
            Assert.Equal(("Wrong answer", "The answer is " + right), (app.Alert().Title, app.Alert().Message));
            Assert.Equal(Color.FromRgb(255, 69, 56), ButtonColor(app, wrong));
            Screen.Tap(right);
            // Tapping the right song after a wrong answer does not score; it opens a second alert
            // saying the question was already answered. Both alerts must be dismissed before the
            // quiz moves to tab 2.
            Assert.Equal(2, app.Run(() => Screen.Alerts.Count));
            Assert.Equal("You have already answered this question.", app.Run(() => Screen.Alerts[1].Message));
            Screen.Answer(true);
            Screen.Answer(true);
            app.WaitFor(() => quiz.CurrentPage == quiz.Children[1]);

            // The remaining nine questions are answered correctly, each turning its button green
            // (0, 213, 33), for a final score of 9/10.
            for (int i = 1; i < 10; i++)
            {
                var song = SongOfLine(app);
                Screen.Tap(song);
                Assert.Equal("Right answer!", app.Alert().Title);
                Assert.Equal(Color.FromRgb(0, 213, 33), ButtonColor(app, song));
                Screen.Answer(true);
            }

            app.WaitForPage<FinalPageText>();
            Assert.Equal(new[] { "Bob your score 9/10", "Amazing, you are the boss!" }, app.Labels().Take(2));
            Assert.Equal(9, app.Run(() => Screen.Visible<ListView>().Single().ItemsSource.Cast<Answer>().Count(a => a.IsCorrectAnswer)));
            // The score upload is asynchronous, so the test waits for the row before checking the
            // stored properties and the row's values.
            app.WaitFor(() => _backend.Scores().Any(s => (string)s["UserGuid"] == guid));
            Assert.Equal("9", app.Properties["Score"]);
            var row = _backend.Scores().Single(s => (string)s["UserGuid"] == guid);
            Assert.Equal((9, 10, "Android"), ((int)row["ScoreValue"], (int)row["TotalQuestion"], (string)row["Os"]));

            Screen.Tap("Home");
            app.WaitForPage<MBMenu>();
            // The second round, from row 4, answers the first seven questions correctly and the
            // last three wrongly, giving 7/10 and a different closing message.
            quiz = Start<QuestionPage>(app, 4, music: false);
            for (int i = 0; i < 10; i++)
            {
                var song = SongOfLine(app);
                Screen.Tap(i < 7 ? song : app.Buttons().First(b => b != song));
                app.Alert();
                Screen.Answer(true);
            }

            app.WaitForPage<FinalPageText>();
            Assert.Equal(new[] { "Bob your score 7/10", "Good job, you know your classics!" }, app.Labels().Take(2));
            // The player's single row is updated rather than duplicated: ScoreValue accumulates to
            // 9 + 7 = 16 and TotalQuestion to 10 + 10 = 20, matching the local properties.
            app.WaitFor(() => (int)_backend.Scores().Single(s => (string)s["UserGuid"] == guid)["ScoreValue"] == 16);
            Assert.Equal("16", app.Properties["Score"]);
            Assert.Equal(20, Convert.ToInt32(app.Properties["TotalQuestion"]));
            Assert.Equal(20, (int)_backend.Scores().Single(s => (string)s["UserGuid"] == guid)["TotalQuestion"]);
            // Nothing may have been reported to the main looper's error list during the whole run.
            Assert.Empty(Android.OS.Looper.MainLooper.Errors);
        }

        [Fact]
        public void MusicRoundPlaysPreviewsToTheFinalPage()
        {
            var app = LaunchTests.Menu();
            var guid = (string)app.Properties["UserGuid"];

            // `TotalQuestion` is preset to 5, so after this ten-question round the backend row
            // must show 5 + 10 = 15.
            app.Run(() => Application.Current.Properties["TotalQuestion"] = 5);
            // Passing `music: null` means no Music/Lyrics prompt is expected for row 1, so `Start`
            // skips answering it.
            var quiz = Start<QuestionMusicPage>(app, 1, music: null);
            Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), app.Run(() => quiz.Children.Select(c => c.Title).ToList()));
            Assert.Equal(4, app.Buttons().Count);
            // The banner's native `AdView` must have received an ad request.
            Assert.NotNull(app.Run(() => ((AdView)Screen.RendererOf(Screen.Visible<AdBanner>().Single()).NativeView).Request));

            // Each question is identified by the preview that plays; only the first is answered
            // correctly, so the round ends at 1/10. A wrong answer's message joins the artist and
            // song with " - ".
            for (int i = 0; i < 10; i++)
            {
                var song = PlayedSong(app);
                Assert.Contains(song.SongName, app.Buttons());
                if (i == 0)
                {
                    Screen.Tap(song.SongName);
                    Assert.Equal("Right answer!", app.Alert().Title);
                }
                else
                {
                    Screen.Tap(app.Buttons().First(b => b != song.SongName));
                    Assert.Equal("The answer is " + song.DisplayName + " - " + song.SongName, app.Alert().Message);
                }
                Screen.Answer(true);
            }

            app.WaitForPage<FinalPageMusic>();
            Assert.Equal(new[] { "Bob your score 1/10", "Keep practising, you will get there!" }, app.Labels().Take(2));
            // After the round, none of the first nine tabs keeps a background image.
            Assert.All(app.Run(() => quiz.Children.Take(9).Select(c => c.BackgroundImage).ToList()), Assert.Null);
            app.WaitFor(() => _backend.Scores().Any(s => (string)s["UserGuid"] == guid && (int)s["ScoreValue"] == 1 && (int)s["TotalQuestion"] == 15));

            // On the final page, the first tappable image is bound to the first `Answer`, and
            // tapping it plays `preview/{ID}.wav` from the backend server. After the second image
            // is tapped, nothing is expected to be playing.
            var first = app.Run(() => (Answer)Screen.TappableImages().First().BindingContext);
            Screen.TapImage(1);
            app.WaitFor(() => MediaPlayer.Playing == _backend.Server.Address + "preview/" + first.ID + ".wav");
            Screen.TapImage(2);
            app.WaitFor(() => MediaPlayer.Playing == null);
            Screen.Tap("Home");
            app.WaitForPage<MBMenu>();
            Assert.Empty(Android.OS.Looper.MainLooper.Errors);
        }

        [Fact]
        public void SongWithNoTrackIsNotAvailableAndOfflineWarns()
        {
            var app = LaunchTests.Menu();
            var answers = new List<Answer> { new Answer { ID = "1", DisplayArtist = "Nobody", SongName = "Nothing" } };
            // The final page is pushed directly with one hand-made answer. The "Warning" title and
            // the "No preview is available for" prefix passed here reappear in the alerts below.
            app.Run(() => Screen.Front.Navigation.PushAsync(new FinalPageMusic(answers, "", "", "", "", "", "Home", "bg1.jpg",
                "Bridenex.MBoss.Images.MBRnb.png", "Warning", "No preview is available for", "MBossRnB")));
            app.WaitForPage<FinalPageMusic>();

            Screen.TapImage(1);
            // When no preview is available, the message joins the prefix, `DisplayArtist` and
            // `SongName` with spaces.
            Assert.Equal("No preview is available for Nobody Nothing", app.Alert().Message);
            Screen.Answer(true);

            // With connectivity switched off, the same tap shows a "No internet connection"
            // warning instead.
            Plugin.Connectivity.CrossConnectivity.Current.IsConnected = false;
            Screen.TapImage(1);
            Assert.Equal(("Warning", "No internet connection"), (app.Alert().Title, app.Alert().Message));
        }

        [Fact]
        public void PaidGameNotBoughtGivesThreeQuestionsThenTheBuyPromptAndStaysUnpaid()
        {
            var app = LaunchTests.Menu();

            // Row 2 is a paid game that has not been bought; the prompt has an empty title with
            // "Buy" and "Cancel". Answering true picks "Buy", but the purchase is not approved, so
            // `rb90` is stored as "False".
            Assert.Equal(("", "This was the free preview of this game. Buy it to play every question.", "Buy", "Cancel"), BuyPrompt(app, 2));
            Screen.Answer(true);
            app.WaitForPage<MBMenu>();
            app.WaitFor(() => Application.Current.Properties.ContainsKey("rb90"));
            Assert.Equal("False", app.Properties["rb90"]);
        }

        [Fact]
        public void ApprovedPurchaseUnlocksThePaidGame()
        {
            var app = LaunchTests.Menu();
            BuyPrompt(app, 3);
            // Approving the next purchase before pressing "Buy" makes the store `rb00` as "True",
            // and the same game then offers ten questions instead of three.
            Xamarin.InAppBilling.BillingHandler.ApproveNextPurchase();
            Screen.Answer(true);
            app.WaitForPage<MBMenu>();
            app.WaitFor(() => Application.Current.Properties.ContainsKey("rb00"));
            Assert.Equal("True", app.Properties["rb00"]);

            var quiz = Start<QuestionMusicPage>(app, 3, music: null);
            Assert.Equal(10, app.Run(() => quiz.Children.Count));
        }

        [Fact]
        public void ScorePageShowsTheRunningScoreAndTheLeaderboard()
        {
            // This test writes its own storage folder and posts a row for another player before
            // launch, so the app starts as Ann with a saved score of 12.
            var storage = Directory.CreateTempSubdirectory("mboss-phone").FullName;
            File.WriteAllText(Path.Combine(storage, "properties.json"), JsonConvert.SerializeObject(new Dictionary<string, object> { ["UserName"] = "Ann", ["UserGuid"] = "Ann-1", ["Score"] = "12" }));
            var row = new { UserName = "Zed", UserGuid = "Zed-1", ScoreValue = 7, AppId = "MBossRnB", TotalQuestion = 10, Os = "Android" };
            using (var http = new System.Net.Http.HttpClient())
                http.PostAsync(_backend.Server.Address + "tables/Score", new System.Net.Http.StringContent(JsonConvert.SerializeObject(row))).Result.EnsureSuccessStatusCode();
            var app = new LaunchedApp(storage);
            app.WaitForPage<MBMenu>();

            Screen.Tap("Score");
            app.WaitForPage<ScorePage>();
            // The score page shows "Loading...." until its fetch completes, so the label checks
            // must wait.
            app.WaitFor(() => !Screen.Visible<Label>().Any(l => l.Text == "Loading...."));

            var labels = app.Labels();
            Assert.Equal("Ann total score: 12", labels[0]);
            Assert.Contains("Zed", labels);
            // Each leaderboard row appears as three consecutive labels: name, score, then total
            // questions.
            Assert.Equal(new[] { "Zed", "7", "10" }, labels.Skip(labels.IndexOf("Zed")).Take(3));
        }

        /// <summary>
        /// `Start` taps the menu row and then "Start". When `music` has a value, it checks the
        /// "Select a game" prompt (Music as accept, Lyrics as cancel) and answers it, with true
        /// choosing Music. It then waits until the front page is a `T` whose first tab is no longer
        /// titled "Loading".
        /// </summary>
        static T Start<T>(LaunchedApp app, int row, bool? music) where T : TabbedPage
        {
            Screen.TapRow(row);
            Screen.Tap("Start");
            if (music.HasValue)
            {
                Assert.Equal(("Select a game", "Music", "Lyrics"), (app.Alert().Title, app.Alert().Accept, app.Alert().Cancel));
                Screen.Answer(music.Value);
            }
            app.WaitFor(() => Screen.Front is T tabbed && tabbed.Children.Count > 0 && tabbed.Children[0].Title != "Loading");
            return (T)app.Front;
        }

        /// <summary>Plays the free questions of an unbought paid game up to the buy prompt.</summary>
        static (string, string, string, string) BuyPrompt(LaunchedApp app, int row)
        {
            var quiz = Start<QuestionMusicPage>(app, row, music: null);
            // An unbought game offers only three tabs. Each is answered by tapping the first
            // button, whichever it is, and its result alert is dismissed. The alert that follows
            // the third answer is the buy prompt, returned as title, message, accept and cancel.
            Assert.Equal(3, app.Run(() => quiz.Children.Count));
            for (int i = 0; i < 3; i++)
            {
                Screen.Tap(app.Buttons()[0]);
                app.Alert();
                Screen.Answer(true);
            }
            return app.Alert();
        }

        static string SongOfLine(LaunchedApp app)
        {
            // The first label shows the lyric in quotes. Pool text has its line breaks removed and
            // is trimmed before comparison, so the two forms can match.
            var sentence = app.Labels()[0].Trim('"');
            return Lines.Single(l => l.SentenceText.Replace("\n", "").Trim() == sentence).SongName;
        }

        static Songline PlayedSong(LaunchedApp app)
        {
            Screen.TapImage(1);
            app.WaitFor(() => MediaPlayer.Playing != null);
            // The song id is the preview URL's file name without its extension; for example, a URL
            // ending in `/preview/42.wav` gives "42".
            var id = Path.GetFileNameWithoutExtension(new Uri(MediaPlayer.Playing).AbsolutePath);
            return Songs.Single(s => s.SongId == id);
        }

        static Color ButtonColor(LaunchedApp app, string text)
        {
            // When several visible buttons have the same text, the first one's colour is read.
            return app.Run(() => Screen.Visible<Button>().First(b => b.Text == text).BackgroundColor);
        }
    }
}
