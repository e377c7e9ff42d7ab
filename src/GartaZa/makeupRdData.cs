/*
 * One coupon entry: its amount, its code and whether it has been claimed.
 */
namespace GartaZa
{
    public class makeupRdData
    {
        public int coupon_mount; // 优惠码金额
        public string code; // 优惠码
        public bool isClaimed; // 优惠码的领取状态
    }
}
