/*
 * Shared vectors: unit, unit scaled by 100 to (100, 100, 100), and half.
 */
using UnityEngine;

namespace GartaZa
{
    public static class VectorConst
    {
        public static Vector3 One = Vector3.one;    
        public static Vector3 PPUOne = One * 100;
        public static Vector3 Half = new Vector3(0.5f, 0.5f, 0.5f);
    }
}
