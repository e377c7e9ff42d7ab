/*
 * Sign-in config row: id, two flags, item ids, decimal quantities, Boost and weight arrays.
 */
namespace GartaZa
{
    [PrivoVel.ConfigLoader.ConfigKey("SignDailyReward", true)]
    public class SignDailyReward
    {
        public int id;
        public bool is_com_reward;
        public bool is_double;
        public int[] item1;
        public decimal[] quantity;
        public int[] Boost;
        public int[] weight;
    }
}
