/*
 * Request payloads for statistics: RequestStageData describes one level attempt with its times,
 * pass result, layer, item counts and per-item costs, and TrackData carries an event name, a count
 * N and a property string. Wire names come from the JsonProperty attributes.
 */
using Newtonsoft.Json;

namespace PrivoVel.NetKit
{
    /// 用户阶段，供 stage 统计使用
    public class RequestStageData
    {
        [JsonProperty("level")]
        public int Level;
        [JsonProperty("end_time")]
        public int EndTime;
        [JsonProperty("begin_time")]
        public int BeginTime;
        [JsonProperty("pass")]
        public bool Pass;
        [JsonProperty("layer")]
        public int Layer;
        [JsonProperty("remove_item")]
        public int RemoveItem;
        [JsonProperty("total_item")]
        public int TotalItem;
        [JsonProperty("item_type")]
        public int ItemType;
        /// <summary>
        /// Serialized as a JSON array.
        /// </summary>
        [JsonProperty("item_costs")]
        public int[] ItemCosts;
    }

    /// 广告统计使用
    public class TrackData
    {
        [JsonProperty("event")]
        public string Event;
        [JsonProperty("n")]
        public int N;
        [JsonProperty("property")]
        public string Property;
    }

}
