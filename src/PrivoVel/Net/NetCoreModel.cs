/*
 * Plain data types: connection settings from NetCore subclasses, the code/data/msg envelope every
 * reply is parsed into, and a token with its expiry.
 */
using Newtonsoft.Json;

namespace PrivoVel.Net
{
    public class NetCoreModel
    {
        public ConnectionMode ConnMode;

        public string RequestHost;
    }

    public class ResponseData<T>
    {
        [JsonProperty("code")] public int Code;

        [JsonProperty("data")] public T Data;

        [JsonProperty("msg")] public string Msg;

        /// <summary>
        /// Code 0 means success; Deconstruct allows var (ok, data) = response.
        /// </summary>
        public bool IsSuccess => Code == 0;

        public void Deconstruct(out bool isSuccess, out T data)
        {
            isSuccess = IsSuccess;
            data = Data;
        }
    }

    public class RequestTokenData
    {
        [JsonProperty("expires_at")] public long ExpiresAt;

        [JsonProperty("token")] public string Token;
    }
}
