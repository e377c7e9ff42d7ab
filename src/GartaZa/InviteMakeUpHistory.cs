namespace GartaZa 
{
    public class InviteMakeUpHistory
    {
        /// <summary>
        /// amount is a float. method holds the exchange channel as text.
        /// </summary>
        public int id;
                    
        /// <summary>
        /// Pix金额
        /// </summary>
        public float amount;
        
        /// <summary>
        /// 兑换方式
        /// Email Zelle
        /// </summary>
        public string method;
        
        /// <summary>
        /// 兑换时间
        /// </summary>
        public long makeupTimestamp;

        /// <summary>
        /// Either email or phone carries the payout account, depending on method.
        /// </summary>
        public string email;
        public string phone;

    /// <summary>
    /// 兑换状态
    /// </summary>
    public InviteMakeupStatus status;
        
        /// <summary>
        /// 关联服务器兑换表Id
        /// </summary>
        public int serverOrderId;
    }
}
