/*
 * Declares btn_get, a plain class of button-state constants that binds nothing. It also declares
 * com_first_award, a ZM_Lobby_03 component whose ConstructFromXML caches its first controller and
 * ten children by display-list index once the base class has built them. Of indices 0 to 10, only
 * child 3 is left without a field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class btn_get
    {
        public int _Button_up;
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
    }

    public class com_first_award : GComponent
    {
        /// <summary>
        /// _State_box lacks an initializer and so starts at 0, matching State_box; _State_page is
        /// set to 1 to match State_page.
        /// </summary>
        public int _State_box;
        public const int State_box = 0;
        public const int State_page = 1;
        public int _State_page = 1;
        public Controller state;
        public GGraph spine_parent;
        public GButton btn_getreward;
        public GTextField end_point;
        public GGraph fx_place;
        public GButton btn_get;
        public GTextField text_num;
        public GButton com_gold;
        public GImage img_money;
        public GTextField title1;
        public GButton btn_close;
        public const string URL = "ui://gytj501ccphlj";

        public static com_first_award CreateInstance()
        {
            return (com_first_award)UIPackage.CreateObject("ZM_Lobby_03", "com_first_award");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
            // Binding starts at child 0 and runs in display-list order; a reorder in the package
            // shifts every later index.
            spine_parent = (GGraph)GetChildAt(0);
            btn_getreward = (GButton)GetChildAt(1);
            end_point = (GTextField)GetChildAt(2);
            fx_place = (GGraph)GetChildAt(4);
            // this.btn_get names the field, which shares its name with the btn_get class declared
            // above. The field holds a GButton, not an instance of that class.
            this.btn_get = (GButton)GetChildAt(5);
            text_num = (GTextField)GetChildAt(6);
            com_gold = (GButton)GetChildAt(7);
            img_money = (GImage)GetChildAt(8);
            title1 = (GTextField)GetChildAt(9);
            btn_close = (GButton)GetChildAt(10);
        }
    }
}
