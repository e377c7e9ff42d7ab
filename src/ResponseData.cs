/*
 * Newtonsoft.Json model of a reply: cmd plus a body whose code and msg report status and whose
 * data stays a raw JToken.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ResponseData
{
    [JsonProperty("cmd")]
    public int Cmd { get; set; }

    [JsonProperty("body")]
    public Body Body { get; set; }
}

public class Body
{
    [JsonProperty("code")]
    public int Code { get; set; }

    [JsonProperty("data")]
    public JToken Data { get; set; }

    [JsonProperty("msg")]
    public string Msg { get; set; }
}
