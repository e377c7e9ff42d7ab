// Stand-in for FairyGUI's plain display objects GImage, GGraph and GGroup: they keep the state the
// game sets (color, fill amount) and draw nothing.
using UnityEngine;

namespace FairyGUI
{
    public class GImage : GObject
    {
        public GImage()
        {
            color = Color.white;
            fillAmount = 1;
        }

        public Color color { get; set; }

        public float fillAmount { get; set; }
    }

    public class GGraph : GObject
    {
        public GGraph()
        {
            color = Color.white;
        }

        public Color color { get; set; }

        // Makes the graph a rectangle of the size; its fill color becomes its color.
        public void DrawRect(float aWidth, float aHeight, int lineSize, Color lineColor, Color fillColor)
        {
            SetSize(aWidth, aHeight);
            color = fillColor;
        }

        // The object to show in place of the graph (a GoWrapper); nothing is drawn, so it is not kept.
        public void SetNativeObject(DisplayObject obj)
        {
        }
    }

    // A group's members are not listed in the package descriptions, so a group moves and hides
    // only itself.
    public class GGroup : GObject
    {
    }
}
