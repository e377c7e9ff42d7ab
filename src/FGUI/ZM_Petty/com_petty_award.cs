/*
 * Top-level component from ZM_Petty that ties together a controller, an animation graph, two
 * buttons and the four nested panels of this package: get panel, account form, detail and second
 * confirm. Its ConstructFromXML binds the first controller and then children 0 to 6 in order after
 * base construction, so each nested field is set only once the whole tree exists.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Petty
{
    public class com_petty_award : GComponent
    {
        public const string URL = "ui://e9w4rbkqkbzo26";

        public static com_petty_award CreateInstance()
        {
            return (com_petty_award)UIPackage.CreateObject("ZM_Petty", "com_petty_award");
        }

        public Controller state;
        public GGraph anim;
        public GButton btn_gerAward;
        public com_get_panel com_get_panel;
        public com_account com_account;
        public com_detail com_detail;
        /// <summary>
        /// The field type is com_scond_confirm, while the field name is com_second_confirm.
        /// </summary>
        public com_scond_confirm com_second_confirm;
        public GButton btn_close;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
            anim = (GGraph)GetChildAt(0);
            btn_gerAward = (GButton)GetChildAt(1);
            com_get_panel = (com_get_panel)GetChildAt(2);
            com_account = (com_account)GetChildAt(3);
            com_detail = (com_detail)GetChildAt(4);
            com_second_confirm = (com_scond_confirm)GetChildAt(5);
            btn_close = (GButton)GetChildAt(6);
        }
    }
}
