/*
 * Drives the launched Android app through LaunchedApp and Screen. Each test launches its own app
 * and waits for the page it expects before acting. The tests cover these steps: the first launch
 * asks for a player name; the confirmed name is stored (blank becomes Anonymous, long names are
 * cut to nine characters); a launch on the same storage folder skips the prompt; the toolbar opens
 * its pages and links; and choosing a game offline warns. Menu is the shared path to the games
 * menu.
 */
using System.Linq;
using Bridenex.MBoss;
using Bridenex.MBoss.Core;
using Microsoft.AppCenter;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Bridenex.Tests
{
    public class LaunchTests
    {
        static readonly string[] Games = { "RnB", "90's", "2000's", "Rihanna", "Beyonce" };

        [Fact]
        public void FirstLaunchAsksForTheNameAndStartsAnalytics()
        {
            var app = new LaunchedApp();
            app.WaitForPage<InputPage>();

            Assert.Equal("Music Boss RnB", app.Run(() => Screen.Front.Title));
            Assert.Equal(new[] { "Enter your player name" }, app.Labels());
            // Polled rather than checked once, so the test also passes when AppCenter starts after
            // InputPage is already in front.
            app.WaitFor(() => AppCenter.Configured);
        }

        [Theory]
        [InlineData("Bob", "Bob")]
        [InlineData("", "Anonymous")]
        [InlineData("Abcdefghijk", "Abcdefghi")]
        public void ConfirmedNameIsStoredAndTheMenuListsTheGames(string typed, string stored)
        {
            var app = new LaunchedApp();
            app.WaitForPage<InputPage>();

            Screen.Type(typed);
            app.WaitForPage<MBMenu>();

            Assert.Equal(stored, app.Properties["UserName"]);
            // The GUID part is 36 characters of lowercase hex and hyphens after the stored name
            // and a hyphen, for example "Bob-" followed by those 36.
            Assert.Matches("^" + stored + "-[0-9a-f-]{36}$", (string)app.Properties["UserGuid"]);
            // Only labels that are game titles are kept, so all five must show in this order while
            // any other labels on the menu are ignored.
            Assert.Equal(Games, app.Labels().Where(Games.Contains));
        }

        [Fact]
        public void LaterLaunchOnTheSameStorageOpensTheMenu()
        {
            var first = new LaunchedApp();
            first.WaitForPage<InputPage>();
            Screen.Type("Bob");
            first.WaitForPage<MBMenu>();

            // Passing the first launch's storage folder keeps its Application.Properties, so the
            // name stored there carries over and the prompt is skipped.
            var second = new LaunchedApp(first.Storage);
            second.WaitForPage<MBMenu>();

            Assert.Equal("Bob", second.Properties["UserName"]);
        }

        [Fact]
        public void ToolbarOpensRulesAboutAndOtherApps()
        {
            var app = Menu();

            Screen.Tap("Rules");
            app.WaitForPage<RulesPage>();
            // The rules text holds embedded newlines, so these checks match a part of a label
            // rather than the whole label.
            Assert.Contains(app.Labels(), l => l.Contains("Each tab holds one question with four answers.\n"));
            Assert.Contains(app.Labels(), l => l.StartsWith("More games are coming in the next release.\n"));
            Screen.Back();
            app.WaitForPage<MBMenu>();

            Screen.Tap("About");
            app.WaitForPage<SettingPage>();
            Screen.Tap("Website");
            app.WaitFor(() => Screen.OpenedUris.LastOrDefault()?.ToString() == "http://www.website.example/");
            Screen.Back();
            app.WaitForPage<MBMenu>();

            Screen.Tap("Other apps");
            app.WaitForPage<Other>();
            Assert.Contains("Music Boss R&B", app.Labels());
            // The eighth row of the Other page is expected to open this store page.
            Screen.TapRow(8);
            app.WaitFor(() => Screen.OpenedUris.LastOrDefault()?.ToString() == "https://play.google.com/store/apps/details?id=com.bridenex.mbossrnb");
        }

        [Fact]
        public void SelectingAGameOfflineWarns()
        {
            var app = Menu();
            // Switched off only once the menu is in front, so only the game selection sees the
            // offline state. Each new LaunchedApp turns the network back on.
            CrossConnectivity.Current.IsConnected = false;

            Screen.TapRow(1);

            Assert.Equal(("Warning", "No internet connection. Please check your network and try again."), (app.Alert().Title, app.Alert().Message));
        }

        /// <summary>
        /// Uses fresh storage each time, so the name prompt always comes first. The app is returned
        /// only once MBMenu is in front.
        /// </summary>
        internal static LaunchedApp Menu()
        {
            var app = new LaunchedApp();
            app.WaitForPage<InputPage>();
            Screen.Type("Bob");
            app.WaitForPage<MBMenu>();
            return app;
        }
    }
}
