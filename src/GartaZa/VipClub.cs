/*
 * Holds two config row types. VipClub (key "VipClub") has a VIP type, discount and list prices,
 * and int arrays SubscriptionBenefits1 and SubscriptionBenefits2. SubscriptionBenefits (key
 * "SubscriptionBenefits") has an id, a key, two description strings and a Type.
 */
namespace GartaZa
{
    [PrivoVel.ConfigLoader.ConfigKey("VipClub", true)]
    public class VipClub
    {
        public int id;
        public int VipType;
        public float DiscountPrice;
        public float Price;
        public int[] SubscriptionBenefits1;
        public int[] SubscriptionBenefits2;
    }

    [PrivoVel.ConfigLoader.ConfigKey("SubscriptionBenefits", true)]
    public class SubscriptionBenefits
    {
        public int id;

        public string key;

        public string SubscriptionDescription;

        public string staticDesc;

        public int Type;
    }
}
