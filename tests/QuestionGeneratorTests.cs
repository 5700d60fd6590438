/*
 * Checks the question generators directly, without the UI. For each pool name and level,
 * `QuestionDisplay(true)` must return the expected number of questions. Every question must offer
 * exactly four distinct songs, one of which is the correct answer. Text rounds use the "plbeyonce"
 * pool and music rounds the "mbossrnb" pool. The last test calls `QuestionDisplay(false)` and then
 * accepts only type 0 questions.
 */
using System.Linq;
using mbossService.DataObjects;
using Xunit;

namespace Bridenex.Tests
{
    public class QuestionGeneratorTests
    {
        [Theory]
        [InlineData(0, 10)]
        [InlineData(1, 15)]
        [InlineData(2, 15)]
        [InlineData(3, 20)]
        [InlineData(4, 3)]
        [InlineData(9, 10)]
        public void TextRoundHasTheLevelsCountAndFourDistinctSongsHoldingTheAnswer(byte level, int count)
        {
            var round = new QuestionManagementText("plbeyonce", level, false).QuestionDisplay(true);

            Assert.Equal(count, round.Count);
            // Text question ids must run 0 to count-1 in order; for example, level 3 must give ids
            // 0 through 19.
            Assert.Equal(Enumerable.Range(0, count).Select(i => (short)i), round.Select(q => q.QuestionId));
            foreach (var question in round)
            {
                Assert.Equal(4, question.Lines.Select(l => l.SongName).Distinct().Count());
                // The answer line is the one whose `SentenceId` equals the question `ID` and whose
                // `SongName` equals `Answer`, so both fields must agree.
                Assert.Contains(question.Lines, l => l.SentenceId == question.ID && l.SongName == question.Answer);
                // With `true`, both question types 0 and 1 may appear, so only the range is
                // checked.
                Assert.InRange(question.TypeOfQuestion, 0, 1);
            }
        }

        [Theory]
        [InlineData(0, 10)]
        [InlineData(1, 15)]
        [InlineData(3, 19)]
        [InlineData(4, 3)]
        [InlineData(9, 10)]
        public void MusicRoundHasTheLevelsCountAndFourDistinctSongsHoldingTheAnswer(byte level, int count)
        {
            var round = new QuestionManagementMusic("mbossrnb", level, false).QuestionDisplay(true);

            Assert.Equal(count, round.Count);
            // Music questions are checked for distinct ids rather than sequential ones, because
            // `ID` holds the song id, as the `SongId == question.ID` check below shows.
            Assert.Equal(count, round.Select(q => q.ID).Distinct().Count());
            foreach (var question in round)
            {
                Assert.Equal(4, question.Lines.Select(l => l.SongId).Distinct().Count());
                Assert.Contains(question.Lines, l => l.SongId == question.ID && l.SongName == question.SongName);
                Assert.InRange(question.TypeOfQuestion, 0, 1);
            }
        }

        [Fact]
        public void NonArtistModeOnAOneArtistPoolAsksForTheSongAmongFourSongs()
        {
            // Passing `false` must yield only type 0 questions, while each question still has four
            // distinct songs and includes its own sentence.
            foreach (var question in new QuestionManagementText("plbeyonce", 0, false).QuestionDisplay(false))
            {
                Assert.Equal(0, question.TypeOfQuestion);
                Assert.Equal(4, question.Lines.Select(l => l.SongName).Distinct().Count());
                Assert.Contains(question.Lines, l => l.SentenceId == question.ID);
            }
            var round = new QuestionManagementMusic("mbossrnb", 0, false).QuestionDisplay(false);
            Assert.Equal(10, round.Count);
            foreach (var question in round)
            {
                Assert.Equal(0, question.TypeOfQuestion);
                Assert.Equal(4, question.Lines.Select(l => l.SongId).Distinct().Count());
                Assert.Contains(question.Lines, l => l.SongId == question.ID);
            }
        }
    }
}
