/*
 * Defines the JSON shapes for purchase requests, subscription records and history ids, with each
 * field bound to an explicit JSON name.
 */
using Newtonsoft.Json;

public class ApplePayData
{
    [JsonProperty("innerOrderId")]
    public string innerOrderId;
    [JsonProperty("amount")]
    public int amount;
    [JsonProperty("sku")]
    public string sku;
    [JsonProperty("shopName")]
    public string shopName;
    [JsonProperty("type")]
    public string type;
    [JsonProperty("isCompleted")]
    public bool isCompleted;
    /// <summary>
    /// Stays "USD" when the field is never set or is absent from the JSON.
    /// </summary>
    [JsonProperty("currency")]
    public string currency = "USD";
}

public class SubscriptionList
{
    [JsonProperty("renew_time")]
    public long renew_time;
    [JsonProperty("renew_sku")]
    public string renew_sku;
    [JsonProperty("sku")]
    public string sku;
    [JsonProperty("orig_tx_id")]
    public string orig_tx_id;
}

public class HistoryObject
{
    [JsonProperty("id")]
    public string id;
}
