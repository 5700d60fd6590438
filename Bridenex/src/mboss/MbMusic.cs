/*
 * Client-side model of one quiz song, read and written by Json.NET. Each JsonProperty name equals
 * its property name, so these attributes fix the JSON keys without changing them. Id has no
 * attribute and is serialized under its own name.
 */
using Newtonsoft.Json;

namespace mboss
{
    public class MbMusic
    {
        public string Id { get; set; }

        [JsonProperty(PropertyName = "Game")]
        public string Game { get; set; }

        [JsonProperty(PropertyName = "ArtistName")]
        public string ArtistName { get; set; }

        [JsonProperty(PropertyName = "SongName")]
        public string SongName { get; set; }

        [JsonProperty(PropertyName = "SongId")]
        public string SongId { get; set; }

        [JsonProperty(PropertyName = "DisplayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// The key is the lowercase name as written, so renaming this property alone leaves the
        /// JSON key unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "isDeleted")]
        public bool isDeleted { get; set; }

        [JsonProperty(PropertyName = "isDemoMode")]
        public bool isDemoMode { get; set; }

        [JsonProperty(PropertyName = "ImageUrl")]
        public string ImageUrl { get; set; }
    }
}
