/*
 * Config row tagged "SecretAlbums": id, HotType, two names, Price, PayType, DiscountPrice,
 * GoldCoins, AD, CD, Quantity, a State array and SubscribeUnlock.
 */
namespace GartaZa
{
    [PrivoVel.ConfigLoader.ConfigKey("SecretAlbums", true)]
    public class SecretAlbums
    {
        public int id;
        public int HotType;
        public string Name;
        public string Name2;
        public float Price;
        public int PayType;
        public float DiscountPrice;
        public int GoldCoins;
        public int AD;
        public int CD;
        public float Quantity;
        public int[] State;
        public int SubscribeUnlock;
    }
}
