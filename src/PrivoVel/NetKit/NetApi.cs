/*
 * Thin static wrappers around NetKit.Instance.Post for player-data, payment, ad-link and
 * settlement endpoints. Each wrapper builds a request object from its arguments and posts it to a
 * fixed path. It then turns the response into a success flag, plus the data where a type is given,
 * and passes them to an optional callback that may be null. The generic methods let the caller
 * choose the type the response data is read as.
 */
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using UnityEngine.Events;


namespace PrivoVel.NetKit
{
    // 通讯请求接口
    public static class NetApi
    {
        /// <summary>
        /// 获取玩家数据
        /// </summary>
        /// <param name="onCompleted"></param>
        public static void RequestPlayerData(UnityAction<bool, string> onCompleted)
        {
            // No request body is sent; the response data comes back as a raw string.
            NetKit.Instance.Post<string>("user/userData", null, response =>
            {
                onCompleted?.Invoke(response.IsSuccess, response.Data);
            });
        }

        /// <summary>
        /// 上传玩家数据
        /// </summary>
        /// <param name="version"></param>
        /// <param name="data"></param>
        public static void UploadPlayerDataUpdate(long version, string data)
        {
            RequestSavePlayData playData = new RequestSavePlayData()
            {
                Version = version,
                Data = data
            };
            // Posted without a callback, so the outcome never reaches the caller; the two trailing
            // flags are passed to NetKit as they are.
            NetKit.Instance.Post("user/updateData", playData, null, true, false);
        }
        
        /// <summary>
        /// 上传整数协议
        /// </summary>
        /// <param name="version">数据版本号</param>
        /// <param name="data">源码数据</param>
        /// <param name="onCompleted">完成回调</param>
        public static void UploadPlayerDataUpdate(long version, string data, UnityAction<bool> onCompleted)
        {
            RequestSavePlayData playData = new RequestSavePlayData()
            {
                Version = version,
                Data = data
            };
            // The response data is read as object and dropped; only IsSuccess reaches the
            // callback.
            NetKit.Instance.Post<object>("user/updateData", playData,response =>
            {
                onCompleted?.Invoke(response.IsSuccess);
            });
        }
        
        /// <summary>
        /// 上传整数，浮点数协议
        /// </summary>
        /// <param name="version">数据版本号</param>
        /// <param name="data">源码数据</param>
        /// <param name="onCompleted">完成回调</param>
        public static void DeltaUpdateData(long version, string data, UnityAction<bool> onCompleted)
        {
            RequestSavePlayData playData = new RequestSavePlayData()
            {
                Version =  version,
                Data = data
            };
            // Same body shape as UploadPlayerDataUpdate, but posted to the delta endpoint.
            NetKit.Instance.Post<object>("user/deltaUpdateData", playData,response =>
            {
                onCompleted?.Invoke(response.IsSuccess);
            });
        }
        
        
        public static void PixPayIn<T>(string account, string phone, string email, int amount, UnityAction<bool, T> onCompleted = null)
        {
            // The account argument is placed in the Name field of the payer data; amount is an
            // int.
            var data = new PayerData
            {
                Name = account,
                Tel = phone,
                Email = email,
                Amount = amount
            };
            NetKit.Instance.Post<T>("shop/pixPayIn", data, response =>
            {
                onCompleted?.Invoke(response.IsSuccess, response.Data);
            });
        }


        public static void PixPayOrderQuery<T>(string orderID, UnityAction<bool, T> onCompleted = null)
        {
            var data = new OrderData
            {
                OrderID = orderID
            };
            // Only the order ID is sent; the shape of the result is chosen by the caller through
            // T.
            NetKit.Instance.Post<T>("shop/pixPayOrderQuery", data, response =>
            {
                onCompleted?.Invoke(response.IsSuccess, response.Data);
            });
        }

        
        public static void PayOutUserInfo<T>(string email, string firstName, string lastName, UnityAction<bool, T> onCompleted = null)
        {
            // Fields map one-to-one onto the payout request; nothing is checked before sending.
            var data = new PayOutUserInfoData
            {
                Email = email,
                FirstName = firstName,
                LastName = lastName
            };
            NetKit.Instance.Post<T>("shop/payOutUserInfo", data, response =>
            {
                onCompleted?.Invoke(response.IsSuccess, response.Data);
            });
        }
        
        
        public static void H5RefreshTimes<T>(string link, string type, UnityAction<bool, T> onCompleted = null)
        {
            var trackPackData = new H5SendClass()
            {
                Link = link,
                Type = type
            };
            // Link and type are forwarded as they are to the impressions endpoint.
            NetKit.Instance.Post<T>("event/h5Impressions", trackPackData, response =>
            {
                onCompleted?.Invoke(response.IsSuccess, response.Data);
            });
        }

        public static void SetClickAdEvent<T>(string link, string type, UnityAction<bool, T> onCompleted = null)
        {
            // Uses DontConfuse.H5sendClass, whose members are lowercase, unlike the H5SendClass
            // used by H5RefreshTimes; otherwise it follows the same pattern against the clicks
            // endpoint.
            var trackPackData = new DontConfuse.H5sendClass()
            {
                link = link,
                type = type
            };
            NetKit.Instance.Post<T>("event/h5Clicks", trackPackData, response =>
                {
                    onCompleted?.Invoke(response.IsSuccess, response.Data);
                });
        }

        /// <summary>
        /// 结算上报
        /// </summary>
        /// <param name="gameType">游戏类型</param>
        /// <param name="stageData">结算数据</param>
        /// <param name="onCompleted">上报结果</param>
        public static void SettleUp(int gameType, RequestStageData stageData, UnityAction<bool> onCompleted = null)
        {
            // Stage data is serialized to indented JSON and carried as a string in Result, so the
            // server receives JSON nested inside the request body.
            var dataStr = SerializeHelper.ToJsonIndented(stageData);
            var data = new RequestResultData
            {
                Type = gameType,
                Result = dataStr
            };
            
            // Non-generic post; only the success flag is forwarded to the callback.
            NetKit.Instance.Post("game/settleUp", data, response =>
            {
                onCompleted?.Invoke(response.IsSuccess);
            });
        }
    }
}
