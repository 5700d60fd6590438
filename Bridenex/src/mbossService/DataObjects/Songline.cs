/*
 * Describes one song entry for JSON through Newtonsoft.Json: game, artist, song name and
 * identifier, display name and image URL. Only ArtistName has no JsonProperty attribute, so its
 * JSON name follows the serializer's default naming.
 */
using Newtonsoft.Json;

namespace mbossService.DataObjects
{
    public class Songline
    {
        [JsonProperty(PropertyName = "Game")]
        public string Game { get; set; }
        public string ArtistName { get; set; }
        [JsonProperty(PropertyName = "SongName")]
        public string SongName { get; set; }
        [JsonProperty(PropertyName = "SongId")]
        public string SongId { get; set; }
        [JsonProperty(PropertyName = "DisplayName")]
        public string DisplayName { get; set; }
        [JsonProperty(PropertyName = "ImageUrl")]
        public string ImageUrl { get; set; }

    }
}
