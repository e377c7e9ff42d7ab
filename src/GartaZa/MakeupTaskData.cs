/*
 * Holds one exchange task's amounts, video counts, order details, status and coupon data.
 * GetAmountStr chooses how the amount is shown.
 */
using System.Collections.Generic;
namespace GartaZa
{
    //兑换数据
    public class MakeupTaskData
    {
        //主键
        public int tableId;
        
        public int id;

        /// <summary>
        /// 兑换额度字符串
        /// </summary>
        public string amountStr;

        //兑换额度
        public decimal amount;

        //预计兑换时间戳
        public long makeupTime;

        //要完成的视频广告数量
        public int videoCount;

        //要完成的视频广告数量
        public int inlineInitNum;

        //完成的视频广告数量
        public int inlineNum;

        //订单Id
        public string orderID;

        //任务状态
        public MakeupTaskStatus status;

        //订单时间
        public long order_time;

        public int WatchVideoSpeedNum;
        public int loginSpeedNum;
        public int activeMinute;
        public int activeSpeedNum;

        public long ch_time;

        public string ExchangeAccount;
        public string ExchangeName;

		public string short_name;
        public string long_name;

        public List<makeupRdData> rdData;
	    public makeupRdData lastRdData;
	    public int LvVideoCount; // 登录加速累计video
	    
        //设置兑换状态
        public void SetStatus(MakeupTaskStatus _status)
        {
            // Assigns the status with no checks and raises no event.
            status = _status;
        }

        //获取数据字符串
        public string GetAmountStr()
        {
            // A zero or negative amount falls back to the stored amountStr, which may be null. For
            // example, amount 0 returns amountStr unchanged, while amount 5 is passed to
            // GameHelper.Get101Str.
            if (amount <= 0)
            {
                return amountStr;
            }

            return GameHelper.Get101Str(amount);
        }
    }
}
