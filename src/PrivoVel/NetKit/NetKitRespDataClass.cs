/*
 * Payload classes posted to the server. RespLoginFunnelData records a funnel event with a trace
 * id, user, channel, version and a type plus payload string. RespDebugData is the body that
 * ErrorLogKit fills for each log entry and posts to event/cliDebugLog, so despite the Resp prefix
 * it serves as an outgoing request body.
 */
using Newtonsoft.Json;

namespace PrivoVel.NetKit
{
    /// <summary>
    /// 功能埋点
    /// </summary>
    public class RespLoginFunnelData
    {
        [JsonProperty("trace_id")]
        public string TraceID;

        [JsonProperty("uid")]
        public long Uid;

        [JsonProperty("channel")]
        public string Channel;

        [JsonProperty("version")]
        public string Version;

        [JsonProperty("device_id")]
        public string DeviceID;

        [JsonProperty("pack_name")]
        public string PackName;

        [JsonProperty("type")]
        public string Type;

        [JsonProperty("payload")]
        public string Payload;
    }

    /// <summary>
    /// 客户端 debug 日志
    /// device ： 设备名，小米Redmi8等
    /// osVer ： 安卓系统版本，例如android13
    /// network ： 网络 例如4G
    /// deviceId ： 唯一设备号
    /// packName ： 应用包名
    /// version ： 应用版本
    /// </summary>
    public class RespDebugData
    {
        /// <summary>
        /// ErrorLogKit fills this with the attribution argument, which defaults to "organic".
        /// </summary>
        [JsonProperty("channel")]
        public string Channel;
        /// <summary>
        /// Set to -1 by ErrorLogKit when no LoginModel is present.
        /// </summary>
        [JsonProperty("uid")]
        public long Uid;
        [JsonProperty("device")]
        public string Device;
        [JsonProperty("os_ver")]
        public string OSVer;
        /// <summary>
        /// Holds one of the three strings that ErrorLogKit.GetNetworkType returns.
        /// </summary>
        [JsonProperty("network")]
        public string Network;
        [JsonProperty("device_id")]
        public string DeviceID;
        [JsonProperty("pack_name")]
        public string PackName;
        [JsonProperty("version")]
        public string Version;
        //以下必要字段
        [JsonProperty("level")]
        public string Level;
        [JsonProperty("message")]
        public string Message;
        [JsonProperty("stacktrace")]
        public string Stacktrace;
    }
}
