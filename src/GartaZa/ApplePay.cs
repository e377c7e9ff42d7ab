using PrivoVel.ConfigLoader;

namespace GartaZa
{
    [ConfigKey("applePay", true)]
    public class ApplePay
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id;
        /// <summary>
        /// payKey
        /// </summary>
        public string payKey;
        /// <summary>
        /// 商品ID
        /// </summary>
        public string sku;
    }
}
