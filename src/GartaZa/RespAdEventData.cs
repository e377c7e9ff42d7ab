/*
 * Event data holding an integer type mapped from the JSON "type" key.
 */
using Newtonsoft.Json;

namespace GartaZa
{
    public class RespAdEventData
    {
        [JsonProperty("type")]
        public int type;
    }
}
