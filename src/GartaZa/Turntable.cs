/*
 * Wheel config row tagged "turntable": id, sequence, item, quantity, weight, Boost and weight2
 * arrays.
 */
namespace GartaZa
{
    [PrivoVel.ConfigLoader.ConfigKey("turntable", true)]
    public class Turntable
    {
        public int id;
        public int Seq;
        public int wheel_item;
        public float quantity;
        public int weight;
        public int[] Boost;
        public int[] weight2;
    }
}
