using PrivoVel.ConfigLoader;

namespace GartaZa
{
    /// <summary>
    /// 商店表
    /// </summary>
    [ConfigKey("applePay2", true)]
    public class ApplePay2
    {        
        /// <summary>
        /// 名称
        /// </summary>
        public string name;
        /// <summary>
        /// 商品ID
        /// </summary>
        public string sku;
        /// <summary>
        /// 商品价格
        /// </summary>
        public float price;
        /// <summary>
        /// 商品类型
        /// </summary>
        public string type;        
    }
}
