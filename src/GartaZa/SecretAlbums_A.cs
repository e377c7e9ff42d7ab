/*
 * Config row tagged "SecretAlbums_A" with the same fields and types as SecretAlbums, declared in a
 * different order.
 */
namespace GartaZa
{
    [PrivoVel.ConfigLoader.ConfigKey("SecretAlbums_A", true)]
    public class SecretAlbums_A
    {
        public int id;
        public int HotType;
        public string Name;
        public string Name2;
        public float Price;
        public int SubscribeUnlock;
        public int PayType;
        public float DiscountPrice;
        public int GoldCoins;
        public int AD;
        public int CD;
        public float Quantity;
        public int[] State;
    }
}
