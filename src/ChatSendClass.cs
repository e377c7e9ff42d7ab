/*
 * JSON request bodies: one sends role, message content and style; the other only role and style.
 */
using Newtonsoft.Json;

public class ChatSendClass
{
    [JsonProperty("role")]
    public string role;
    [JsonProperty("content")]
    public string content;
    [JsonProperty("style")]
    public string style;
}
public class ChatetClass
{
    [JsonProperty("role")]
    public string role;
    [JsonProperty("style")]
    public string style;
}
