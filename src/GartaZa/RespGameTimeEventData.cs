/*
 * Event data with an integer type and a seconds count, mapped from the "type" and "second" JSON
 * keys.
 */
using Newtonsoft.Json;

namespace GartaZa
{
    public class RespGameTimeEventData
    {
        [JsonProperty("type")]
        public int type;
        [JsonProperty("second")]
        public int second;
    }
}
