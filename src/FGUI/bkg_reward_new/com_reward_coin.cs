/*
 * Coin reward cell from bkg_reward_new. ConstructFromXML stores child 1 as lab_num after the base
 * class has built the children. Child 0 is not bound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.bkg_reward_new
{
    public class com_reward_coin : GComponent
    {
        public GTextField lab_num;
        public const string URL = "ui://xwnagx5bq6oz5";

        public static com_reward_coin CreateInstance()
        {
            return (com_reward_coin)UIPackage.CreateObject("bkg_reward_new", "com_reward_coin");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            lab_num = (GTextField)GetChildAt(1);
        }
    }
}
