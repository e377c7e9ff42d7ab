/*
 * Config row tagged "Paidgift": gift type, two prices, coin count and prop counts.
 */
namespace GartaZa
{
    [PrivoVel.ConfigLoader.ConfigKey("Paidgift", true)]
    public class Paidgift
    {
        public int Paid_type;
        public float Paid_price;
        public float Paid_price2;
        public int coins_quantity;
        public int[] props_quantity;
    }
}
