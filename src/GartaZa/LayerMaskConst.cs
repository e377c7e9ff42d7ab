/*
 * Layer names and their indices, looked up once through LayerMask.NameToLayer when the class is
 * first used. An undefined name yields -1.
 */
using UnityEngine;

namespace GartaZa
{
    public static class LayerMaskConst
    {
        public const string Default_Name = "Default";
        public const string UI_Name = "UI";
        public static readonly int Default = LayerMask.NameToLayer(Default_Name);
        public static readonly int UI = LayerMask.NameToLayer(UI_Name);
    }
}
