/*
 * Newtonsoft.Json data classes for the login flow. Each JsonProperty sets the snake_case wire
 * name, so renaming a C# field leaves the JSON unchanged, but editing an attribute string changes
 * the payload. RequestLoginData is uploaded at login, and RequestTokenData is the tokenRefresh
 * shape whose Token and ExpiresAt NetKit hands to its completion callback. LoginModel holds the
 * login response.
 */
using Newtonsoft.Json;

namespace PrivoVel.NetKit
{
    /// 发送 login 请求时上传的数据
    public class RequestLoginData
    {
        [JsonProperty("channel")]
        public string Channel;
        [JsonProperty("device_id")]
        public string DeviceID;
        [JsonProperty("sim")]
        public bool Sim;
        [JsonProperty("app_version")]
        public string AppVersion;
        [JsonProperty("pack_name")]
        public string PackName;
    }

    /// 发送 tokenRefresh（请求新的 Token）时上传的数据
    public class RequestTokenData
    {
        [JsonProperty("token")]
        public string Token;
        /// <summary>
        /// NetKit passes this value on together with Token after a successful refresh, and passes 0
        /// when the refresh fails.
        /// </summary>
        [JsonProperty("expires_at")]
        public long ExpiresAt;
    }

    /// 请求游戏数据
    public class RequestResultData
    {
        [JsonProperty("result")]
        public string Result;
        [JsonProperty("type")]
        public int Type;
    }

    /// <summary>
    /// Pairs a data string with a long version, the same pairing that PlayData and PlayDataVer have
    /// in LoginModel.
    /// </summary>
    public class RequestSavePlayData
    {
        [JsonProperty("data")]
        public string Data;
        [JsonProperty("version")]
        public long Version;
    }
    
    // login响应数据
    public class LoginModel
    {
        [JsonProperty("is_magic")]
        public bool IsMagic;
        /// <summary>
        /// ErrorLogKit reads this through LoginKit for its log payloads and sends -1 when no
        /// LoginModel exists.
        /// </summary>
        [JsonProperty("uid")]
        public long Uid;
        /// <summary>
        /// NetKit's reauthentication handler reads Token and ExpiresAt from here once
        /// reauthentication succeeds.
        /// </summary>
        [JsonProperty("token")]
        public string Token;
        [JsonProperty("login_time")]
        public long LoginTime;
        [JsonProperty("new_player")]
        public bool NewPlayer;
        [JsonProperty("invite_code")]
        public string InviteCode;
        [JsonProperty("country")]
        public string Country;
        [JsonProperty("reg_time")]
        public long RegTime;
        [JsonProperty("last_login_time")]
        public long LastLoginTime;
        [JsonProperty("expires_at")]
        public long ExpiresAt;
        [JsonProperty("cdn_url")]
        public string CdnURL;
        [JsonProperty("enwp")]
        public int Enwp;

        /// <summary>
        /// 调试日志开关。
        /// 默认值为 true。
        /// </summary>
        [JsonProperty("debug_log")]
        public bool DebugLog = true;

        // 客户端数据
        [JsonProperty("play_data")]
        public string PlayData;
        /// <summary>
        /// The version number that goes with PlayData.
        /// </summary>
        [JsonProperty("play_data_ver")]
        public long PlayDataVer;

        // 玩家设置数据
        [JsonProperty("setting")]
        public string Setting;
    }
}
