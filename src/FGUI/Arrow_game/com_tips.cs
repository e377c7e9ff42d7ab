/*
 * Binds the tips dialog: its first controller as state, a btn_watch child at index 4 and a close
 * button at index 5, with children 0 to 3 unbound.
 */
namespace FGUI.Arrow_game
{
    public class com_tips : FairyGUI.GComponent
    {
        public FairyGUI.Controller state;
        public btn_watch btn_watch;
        public FairyGUI.GButton btn_close;
        public const string URL = "ui://sjl9teijrto31o";

        public static com_tips CreateInstance()
        {
            return (com_tips)FairyGUI.UIPackage.CreateObject("Arrow_game", "com_tips");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
            this.btn_watch = (btn_watch)GetChildAt(4);
            btn_close = (FairyGUI.GButton)GetChildAt(5);
        }
    }
}
