/*
 * Holds four integer edge offsets; a default Margin has all four set to zero.
 */
namespace FairyGUI
{
    public struct Margin
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }
}
