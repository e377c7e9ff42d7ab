/*
 * Refresh reward cell. Controller 0 switches between page 0 (normal) and page 1 (add), and child 1
 * is the lab_num label; the constants and the _State_ fields hold the same page indices.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.bkg_reward_new
{
    public class com_reward_refresh : GComponent
    {
        public int _State_normal = 0;
        public const int State_normal = 0;
        public const int State_add = 1;
        public Controller state;
        public GTextField lab_num;
        public const string URL = "ui://xwnagx5bq6oza";

        public static com_reward_refresh CreateInstance()
        {
            return (com_reward_refresh)UIPackage.CreateObject("bkg_reward_new", "com_reward_refresh");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller order and child order come from the package item, so editing that item
            // can break these lookups.
            state = GetControllerAt(0);
            lab_num = (GTextField)GetChildAt(1);
        }

        public int _State_add = 1;
    }
}
