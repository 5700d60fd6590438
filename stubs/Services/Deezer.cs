// Stand-in for the Deezer.Api client, which NuGet does not serve here: real HTTP to
// GET {base}/track/{id}; Track.Preview comes from the "preview" field and an error answer throws.
// The setting DEEZER_API_URL, when set, replaces Deezer's own address.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Deezer.Api
{
    public class Track
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("preview")]
        public string Preview { get; set; }
    }

    public class DeezerRuntime
    {
        static readonly HttpClient Http = new HttpClient();
        readonly string _baseUrl;

        public DeezerRuntime(string applicationId, string applicationSecret)
        {
            var setting = Environment.GetEnvironmentVariable("DEEZER_API_URL");
            _baseUrl = (string.IsNullOrEmpty(setting) ? "https://api.deezer.com" : setting).TrimEnd('/');
        }

        public async Task<Track> GetTrack(int trackId)
        {
            var answer = JObject.Parse(await Http.GetStringAsync($"{_baseUrl}/track/{trackId}"));
            if (answer["error"] != null)
                throw new InvalidOperationException("Deezer: " + answer["error"]["message"]);
            return answer.ToObject<Track>();
        }
    }
}
