/*
 * Client-side model of one lyric sentence tied to a game, artist and song, mapped by Json.NET with
 * JSON keys equal to the property names; Id has no attribute and keeps its own name.
 */
using Newtonsoft.Json;

namespace mboss
{
    public class MbText
    {
        public string Id { get; set; }

        [JsonProperty(PropertyName = "Game")]
        public string Game { get; set; }

        [JsonProperty(PropertyName = "ArtistName")]
        public string ArtistName { get; set; }

        [JsonProperty(PropertyName = "SongName")]
        public string SongName { get; set; }

        [JsonProperty(PropertyName = "SentenceId")]
        public string SentenceId { get; set; }

        [JsonProperty(PropertyName = "SentenceText")]
        public string SentenceText { get; set; }

        [JsonProperty(PropertyName = "DisplayName")]
        public string DisplayName { get; set; }

    }
}
