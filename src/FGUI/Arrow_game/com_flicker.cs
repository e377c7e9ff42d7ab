/*
 * Exposes the single transition t0 of the com_flicker component; no children are bound, only the
 * animation read after base construction.
 */
namespace FGUI.Arrow_game
{
    public class com_flicker : FairyGUI.GComponent
    {
        public FairyGUI.Transition t0;
        public const string URL = "ui://sjl9teijrto31r";

        public static com_flicker CreateInstance()
        {
            return (com_flicker)FairyGUI.UIPackage.CreateObject("Arrow_game", "com_flicker");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            t0 = GetTransitionAt(0);
        }
    }
}
