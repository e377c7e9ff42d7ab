/*
 * Binds the main Arrow_game screen. CreateInstance asks the loaded package for the item, and
 * FairyGUI builds it as this class and calls ConstructFromXML. That method lets the base build
 * every child, then copies two controllers, nineteen children and one transition into typed
 * fields. Children are looked up by display-list position, so each field is correct only while the
 * package keeps that order; children 0, 1, 9 and 11 stay unbound.
 */
namespace FGUI.Arrow_game
{
    public class com_arrow_game : FairyGUI.GComponent
    {
        public FairyGUI.Controller mode;
        public FairyGUI.Controller state;
        public com_flicker com_ficker;
        public view_container_parent view_container_parent;
        public ArrorPoint point;
        public FairyGUI.GButton btn_close;
        public FairyGUI.GComponent com_money;
        public HeartsPanel HeartsPanel;
        public FairyGUI.GGraph samll_point;
        public FairyGUI.GTextField text_level;
        public com_bottom com_bottom;
        public FairyGUI.GButton btn_signin;
        public btn_petty btn_petty;
        public btn_saveingpot btn_saveingpot;
        public FairyGUI.GButton btn_statement;
        public FairyGUI.GGroup panel;
        public com_finger com_finger;
        public FairyGUI.GButton btn_wv;
        public FairyGUI.GProgressBar ch_progress;
        public FairyGUI.GButton com_gem;
        public com_gift com_gift;
        public FairyGUI.Transition t1;
        public const string URL = "ui://sjl9teijrsd40";

        public static com_arrow_game CreateInstance()
        {
            // The cast succeeds only when this item's URL has been registered for com_arrow_game
            // through UIObjectFactory before creation; otherwise the package yields a plain
            // GComponent and the cast throws.
            return (com_arrow_game)FairyGUI.UIPackage.CreateObject("Arrow_game", "com_arrow_game");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // Must run first, because GetControllerAt, GetChildAt and GetTransitionAt read the
            // lists that the base fills from the XML.
            base.ConstructFromXML(xml);

            mode = GetControllerAt(0);
            state = GetControllerAt(1);
            // The field com_ficker holds a com_flicker instance; index 2 is the first child bound.
            com_ficker = (com_flicker)GetChildAt(2);
            this.view_container_parent = (view_container_parent)GetChildAt(3);
            point = (ArrorPoint)GetChildAt(4);
            btn_close = (FairyGUI.GButton)GetChildAt(5);
            com_money = (FairyGUI.GComponent)GetChildAt(6);
            this.HeartsPanel = (HeartsPanel)GetChildAt(7);
            samll_point = (FairyGUI.GGraph)GetChildAt(8);
            text_level = (FairyGUI.GTextField)GetChildAt(10);
            this.com_bottom = (com_bottom)GetChildAt(12);
            btn_signin = (FairyGUI.GButton)GetChildAt(13);
            this.btn_petty = (btn_petty)GetChildAt(14);
            this.btn_saveingpot = (btn_saveingpot)GetChildAt(15);
            btn_statement = (FairyGUI.GButton)GetChildAt(16);
            panel = (FairyGUI.GGroup)GetChildAt(17);
            this.com_finger = (com_finger)GetChildAt(18);
            btn_wv = (FairyGUI.GButton)GetChildAt(19);
            ch_progress = (FairyGUI.GProgressBar)GetChildAt(20);
            com_gem = (FairyGUI.GButton)GetChildAt(21);
            this.com_gift = (com_gift)GetChildAt(22);
            t1 = GetTransitionAt(0);
        }
    }
}
