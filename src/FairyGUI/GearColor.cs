/*
 * ITextColorGear extends IColorGear by adding a stroke color to the color property.
 */
using UnityEngine;

namespace FairyGUI
{
    public interface IColorGear
    {
        Color color { get; set; }
    }

    public interface ITextColorGear : IColorGear
    {
        Color strokeColor { get; set; }
    }
}
