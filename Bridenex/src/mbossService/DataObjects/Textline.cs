/*
 * One quiz line: the sentence text and its identifier, with the game, artist, song and display
 * name it belongs to. QuestionManagementText keeps its pool and each question's answer choices as
 * lists of these.
 */
using Newtonsoft.Json;

namespace mbossService.DataObjects
{
    public class Textline
    {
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
