/*
 * Exposes the text field at child index 2 of the com_gift component and leaves children 0 and 1
 * unbound.
 */
namespace FGUI.Arrow_game
{
    public class com_gift : FairyGUI.GComponent
    {
        public FairyGUI.GTextField text_gift;
        public const string URL = "ui://sjl9teijq8to1u";

        public static com_gift CreateInstance()
        {
            return (com_gift)FairyGUI.UIPackage.CreateObject("Arrow_game", "com_gift");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            text_gift = (FairyGUI.GTextField)GetChildAt(2);
        }
    }
}
