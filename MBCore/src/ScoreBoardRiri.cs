/*
 * Leaderboard row for JSON exchange. The attributes map most properties to lower-case wire names,
 * while Id and Rank keep their C# names.
 */
namespace Bridenex
{
    public class ScoreBoardRiri
    {
        public string Id { get; set; }
        public int Rank { get; set; }

        /// <summary>
        /// Renaming the C# property leaves the JSON unchanged, but editing PropertyName changes the
        /// field name the service must use.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "username")]
        public string UserName { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "userguid")]
        public string UserGuid { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "score")]
        public int Score { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "appid")]
        public string AppId { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "totalquestion")]
        public int TotalQuestion { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "os")]
        public string Os { get; set; }
    }
}
