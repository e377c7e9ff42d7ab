/*
 * Plain data holder filled from one secret album config entry plus its list row index, and sent as
 * the argument when the secret albums next UI is opened.
 */
namespace GartaZa
{
    public class AlbumPreviewData
    {
        public int AD;
        public int CD;
        public float DiscountPrice;
        public int GoldCoins;
        public int Index;
        public string Name;
        public string Name2;
        public int PayType;
        public float Price;
        public int[] State;
        public int SubscribeUnlock;
    }
}
