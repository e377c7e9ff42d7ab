/*
 * Event data with an integer type and float revenue, mapped from same-named JSON keys.
 */
using Newtonsoft.Json;

namespace GartaZa
{
    public class RespAdRevenueEventData
    {
        [JsonProperty("type")]
        public int type;
        [JsonProperty("revenue")]
        public float revenue;
    }
}
