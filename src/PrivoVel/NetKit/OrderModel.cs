/*
 * Order-related data classes. OrderModel has no members, PayerData holds the payer's name, email,
 * phone and an integer amount passed from the layout to Unity, and PayOutUserInfoData holds a
 * first name, last name and email.
 */
using Newtonsoft.Json;

namespace PrivoVel.NetKit
{
    /// <summary>
    /// 订单数据模型
    /// 主要用于存储与订单相关的数据，可能在支付流程中使用
    /// </summary>
    public class OrderModel
    {
    }

    /// <summary>
    /// 支付者的数据:布局传给unity需要的信息
    /// </summary>
    public class PayerData
    {
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("email")]
        public string Email;

        [JsonProperty("tel")]
        public string Tel;

        [JsonProperty("amount")]
        public int Amount;
    }

    /// <summary>
    /// 支付用户的信息
    /// </summary>
    public class PayOutUserInfoData
    {
        [JsonProperty("first_name")]
        public string FirstName;

        [JsonProperty("last_name")]
        public string LastName;

        [JsonProperty("email")]
        public string Email;
    }



}
