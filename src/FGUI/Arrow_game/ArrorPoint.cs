/*
 * Wraps the ArrorPoint component and exposes its first child, an image, as point after XML
 * construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Arrow_game
{
    public class ArrorPoint : GComponent
    {
        public GImage point;

        public const string URL = "ui://sjl9teijrsd49";

        public static ArrorPoint CreateInstance()
        {
            return (ArrorPoint)UIPackage.CreateObject("Arrow_game", "ArrorPoint");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // If child 0 is not a GImage, this cast throws during construction.
            point = (GImage)GetChildAt(0);
        }
    }
}
