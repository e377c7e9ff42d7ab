/*
 * Wraps the Arrow_game LineTile component and exposes its first child, a graph shape, as the line
 * field after the base has built its children.
 */
namespace FGUI.Arrow_game
{
    public class LineTile : FairyGUI.GComponent
    {
        public FairyGUI.GGraph line;
        public const string URL = "ui://sjl9teijrsd48";

        public static LineTile CreateInstance()
        {
            return (LineTile)FairyGUI.UIPackage.CreateObject("Arrow_game", "LineTile");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            line = (FairyGUI.GGraph)GetChildAt(0);
        }
    }
}
