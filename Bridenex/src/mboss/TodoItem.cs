/*
 * Task record for Json.NET, stored under lowercase keys text and complete; Id keeps its own name.
 */
using Newtonsoft.Json;

namespace mboss
{
    public class TodoItem
    {
        public string Id { get; set; }

        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "complete")]
        public bool Complete { get; set; }
    }
}
