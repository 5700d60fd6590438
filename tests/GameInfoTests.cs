/*
 * Checks that ReadMBDataSourceItem turns the shipped GameInfo.xml, read through MBTextReader, into
 * the five games in their file order with the expected mode flags. Checks that its flag parsing
 * treats only a bare 1 as true. Checks that every embedded resource the code loads by name,
 * including each game's image, is in the assembly that loads it.
 */
using System.Linq;
using System.Reflection;
using Bridenex.MBoss;
using Xunit;

namespace Bridenex.Tests
{
    public class GameInfoTests
    {
        [Fact]
        public void ShippedGameInfoListsTheGamesWithTheirModes()
        {
            var games = new ReadMBDataSourceItem(new MBTextReader().ReadText("GameInfo.xml")).Data;

            Assert.Equal(new[] { "RnB", "90's", "2000's", "Rihanna", "Beyonce" }, games.Select(g => g.Title));
            Assert.All(games, g => Assert.True(g.IsMusic && g.IsArtist));
            Assert.Equal(new[] { "90's", "2000's" }, games.Where(g => g.IsBuyMusic).Select(g => g.Title));
            Assert.Equal(new[] { "Rihanna", "Beyonce" }, games.Where(g => g.IsText).Select(g => g.Title));
        }

        [Fact]
        public void FlagsAreTrueOnlyForTheTextOne()
        {
            // IsMusic holds "true" and IsText holds " 1" with a leading space. The asserts expect
            // both to read false and only the bare 1 of IsArtist to read true.
            var game = new ReadMBDataSourceItem("<Games><Game><Title>T</Title><FileName/><FreeFileName/><TextFileName/>" +
                "<ImageMusicPath/><IsMusic>true</IsMusic><IsText> 1</IsText><IsArtist>1</IsArtist><IsBuyMusic>0</IsBuyMusic></Game></Games>").Data.Single();

            Assert.False(game.IsMusic);
            Assert.False(game.IsText);
            Assert.True(game.IsArtist);
        }

        [Fact]
        public void AssembliesHoldEveryResourceTheCodeLoads()
        {
            var app = typeof(App).Assembly;
            var core = typeof(UserManagement).Assembly;
            // Each game's ImageMusicPath names an image under Images. in the app assembly, so a
            // game added to GameInfo.xml also needs its image embedded there.
            var appNames = new[] { "AppResources.resources", "File.GameInfo.xml", "Images.Mainmusic.png", "Images.Mainbook.png", "Images.dollar.png", "Images.dollar-free.png" }
                .Concat(new ReadMBDataSourceItem(new MBTextReader().ReadText("GameInfo.xml")).Data.Select(g => "Images." + g.ImageMusicPath));
            // Each listed app's ImageUrl holds the full resource name. Cutting the Bridenex.MBoss.
            // prefix lets the assert below add it back as it does for the other names.
            var coreNames = new[] { "iconTrue.jpg", "iconFalse.jpg", "White-play.png", "White-stop.png", "White-dollar.png", "play-96.png", "stop-96.png", "parental.jpg", "MBRnb.png" }
                .Select(n => "Images." + n)
                .Concat(new MyAppContentXamList().ListOfApp.Select(a => a.ImageUrl.Substring("Bridenex.MBoss.".Length)));

            Assert.All(appNames, n => Assert.Contains("Bridenex.MBoss." + n, app.GetManifestResourceNames()));
            Assert.All(coreNames, n => Assert.Contains("Bridenex.MBoss." + n, core.GetManifestResourceNames()));
        }
    }
}
