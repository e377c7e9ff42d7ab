namespace IgnoreOPS
{
    /// <summary>
    /// Payer details for payment requests.
    /// </summary>
    public class PaymentMsg
    {
        /// <summary>
        /// 邮箱
        /// </summary>
        public string email;

        /// <summary>
        /// 名
        /// </summary>
        public string first_name;

        /// <summary>
        /// 姓
        /// </summary>
        public string last_name;
    }
}
