/*
 * JSON shapes exchanged with the H5 layout: H5RefreshTimes holds a link with an integer times
 * value, and H5SendClass carries a message type plus a link sent to Unity.
 */
using Newtonsoft.Json;
using System;

namespace PrivoVel.NetKit
{
    /// <summary>
    /// h5RND返回的布局时间间隔和地址
    /// </summary>
    public class H5RefreshTimes
    {
        [JsonProperty("link")]
        public string Link;

        [JsonProperty("times")]
        public int Times;
    }

    /// <summary>
    /// H5布局向Unity发送的消息类
    /// </summary>
    public class H5SendClass
    {
        [JsonProperty("type")]
        public string Type;

        [JsonProperty("link")]
        public string Link;
    }

}
