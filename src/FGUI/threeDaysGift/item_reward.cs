/*
 * Reward slot placed in com_item. ConstructFromXML binds child 0 as the loader_ GLoader and child
 * 1 as the lab_num text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.threeDaysGift
{
    public class item_reward : GComponent
    {
        public GLoader loader_;
        public GTextField lab_num;
        public const string URL = "ui://k972hayzke932";

        public static item_reward CreateInstance()
        {
            return (item_reward)UIPackage.CreateObject("threeDaysGift", "item_reward");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            loader_ = (GLoader)GetChildAt(0);
            lab_num = (GTextField)GetChildAt(1);
        }
    }
}
