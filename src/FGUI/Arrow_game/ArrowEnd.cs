/*
 * Wraps the ArrowEnd component, binding its first child, a graph, as hitArea and its second child,
 * an image, as icon once built from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Arrow_game
{
    public class ArrowEnd : GComponent
    {
        public GGraph hitArea;
        public GImage icon;

        public const string URL = "ui://sjl9teijrsd45";

        public static ArrowEnd CreateInstance()
        {
            return (ArrowEnd)UIPackage.CreateObject("Arrow_game", "ArrowEnd");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The graph at index 0 draws beneath the icon at index 1.
            hitArea = (GGraph)GetChildAt(0);
            icon = (GImage)GetChildAt(1);
        }
    }
}
