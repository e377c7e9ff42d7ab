/*
 * Reward cell with a state controller and a number label. Page 0 is normal and page 1 is add, and
 * both the State_ constants and their _State_ instance copies hold these page indices.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.bkg_reward_new
{
    public class com_reward_moveout : GComponent
    {
        public int _State_normal = 0;
        public const int State_normal = 0;
        public const int State_add = 1;
        public Controller state;
        public GTextField lab_num;
        public const string URL = "ui://xwnagx5bq6oz9";

        public static com_reward_moveout CreateInstance()
        {
            return (com_reward_moveout)UIPackage.CreateObject("bkg_reward_new", "com_reward_moveout");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller 0 must exist in the package item, and lab_num must stay child 1, or the
            // cast below fails.
            state = GetControllerAt(0);
            lab_num = (GTextField)GetChildAt(1);
        }

        public int _State_add = 1;
    }
}
