using Newtonsoft.Json;
using System.Net.NetworkInformation;

namespace PrivoVel.NetKit
{
    /// <summary>
    /// 订单响应数据
    /// 用于在支付订单请求成功后，接收并存储服务端返回的订单相关信息
    /// </summary>
    public class OrderData
    {
        /// <summary>
        /// 订单编号
        /// 长度8 - 32字符，唯一指定此笔订单，每笔订单的订单号要唯一
        /// 作为后续订单查询的关键标识
        /// </summary>
        [JsonProperty("order_id")]
        public string OrderID;

        /// <summary>
        /// 支付链接，为H5链接，请用webview或浏览器打开
        /// 用户可通过此链接完成支付操作
        /// </summary>
        [JsonProperty("pay_url")]
        public string PayURL;

        /// <summary>
        /// 0成功，非0失败
        /// 表示订单请求的结果状态
        /// 0 表示请求成功，可进行后续操作；非 0 表示请求失败，需要进行相应处理
        /// </summary>
        [JsonProperty("code")]
        public int Code;
    }

    /// <summary>
    /// 订单状态信息，返回给前端
    /// </summary>
    public class OrderState
    {
        /// <summary>
        /// This is the same identifier as OrderData.OrderID, the key used for later order queries.
        /// </summary>
        [JsonProperty("order_id")]
        public string OrderID;      // 订单编号

        /// <summary>
        /// Deserializes as 0 when status is absent, which cannot be told apart from a 0 sent by the
        /// server.
        /// </summary>
        [JsonProperty("status")]
        public int Status;  // 订单状态
    }
}
