/*
 * Service-side lyric sentence record matching the client MbText, without Id or JSON attributes.
 */
namespace mbossService.DataObjects
{
    public class MbText
    {
        public string Game { get; set; }

        public string ArtistName { get; set; }

        public string SongName { get; set; }

        public string SentenceId { get; set; }

        public string SentenceText { get; set; }

        public string DisplayName { get; set; }
    }
}
