/*
 * Binds a finger image and the component's first transition, t1, which callers can play to animate
 * the built component.
 */
namespace FGUI.Arrow_game
{
    public class com_finger : FairyGUI.GComponent
    {
        public FairyGUI.GImage finger;
        public FairyGUI.Transition t1;
        public const string URL = "ui://sjl9teijrsd4f";

        public static com_finger CreateInstance()
        {
            return (com_finger)FairyGUI.UIPackage.CreateObject("Arrow_game", "com_finger");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            finger = (FairyGUI.GImage)GetChildAt(0);
            t1 = GetTransitionAt(0);
        }
    }
}
