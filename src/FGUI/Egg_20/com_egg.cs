/*
 * Binds the com_egg panel: four com_egg_item children, close, gold and claim buttons, and a group.
 * Each is fetched by its position in the display list after the base class builds it.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Egg_20
{
    public class com_egg : GComponent
    {
        public com_egg_item egg_item0;
        public com_egg_item egg_item1;
        public com_egg_item egg_item2;
        public com_egg_item egg_item3;
        public GButton btn_close;
        public GButton com_gold;
        public GButton btn_claim_mult;
        public GButton btn_claim;
        public GGroup group_cliam;

        public const string URL = "ui://p75o33vzl7wr0";

        public static com_egg CreateInstance()
        {
            return (com_egg)UIPackage.CreateObject("Egg_20", "com_egg");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 stays unbound. These casts need Egg_20Binder to have run, or the egg items
            // arrive as plain buttons and throw.
            egg_item0 = (com_egg_item)GetChildAt(1);
            egg_item1 = (com_egg_item)GetChildAt(2);
            egg_item2 = (com_egg_item)GetChildAt(3);
            egg_item3 = (com_egg_item)GetChildAt(4);
            btn_close = (GButton)GetChildAt(5);
            com_gold = (GButton)GetChildAt(6);
            btn_claim_mult = (GButton)GetChildAt(7);
            btn_claim = (GButton)GetChildAt(8);
            group_cliam = (GGroup)GetChildAt(9);
        }
    }
}
