/*
 * Holds one score record for JSON exchange through Newtonsoft.Json: a user name and user
 * identifier, the points earned, the total question count, an app identifier and the operating
 * system. Each property's JSON name matches its C# name except Id, which is written as "id".
 */
using Newtonsoft.Json;

namespace Bridenex.MBoss
{
    public class Score
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        [JsonProperty(PropertyName = "UserName")]
        public string UserName { get; set; }
        [JsonProperty(PropertyName = "UserGuid")]
        public string UserGuid { get; set; }
        [JsonProperty(PropertyName = "ScoreValue")]
        public int ScoreValue { get; set; }
        [JsonProperty(PropertyName = "AppId")]
        public string AppId { get; set; }
        [JsonProperty(PropertyName = "TotalQuestion")]
        public int TotalQuestion { get; set; }
        [JsonProperty(PropertyName = "Os")]
        public string Os { get; set; }
    }
}
