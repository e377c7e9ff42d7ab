/*
 * Config row tagged "SmallrewardNum" with three numbered field sets: a float array nor_N, a float
 * rv_N, and int arrays Boost_N and weight_N, for N from 1 to 3.
 */
namespace GartaZa
{
    [PrivoVel.ConfigLoader.ConfigKey("SmallrewardNum", true)]
    public class SmallrewardNum
    {
        public int id;
        public float[] nor_1;
        public float[] nor_2;
        public float[] nor_3;
        public float rv_1;
        public float rv_2;
        public float rv_3;
        public int[] Boost_1;
        public int[] Boost_2;
        public int[] Boost_3;
        public int[] weight_1;
        public int[] weight_2;
        public int[] weight_3;
    }
}
