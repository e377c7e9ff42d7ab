/*
 * Wraps one egg button, exposing its first controller as egg_state, plus its image, two graphs and
 * a number text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Egg_20
{
    public class com_egg_item : GButton
    {
        public Controller egg_state;
        public GImage egg;
        public GGraph anim_bg1;
        public GGraph anim_bg;
        public GTextField text_num;

        public const string URL = "ui://p75o33vzl7wr2";

        public static com_egg_item CreateInstance()
        {
            return (com_egg_item)UIPackage.CreateObject("Egg_20", "com_egg_item");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            egg_state = GetControllerAt(0);
            // Children 0 and 4 are unbound, and anim_bg1 at index 2 draws below anim_bg at index
            // 3.
            egg = (GImage)GetChildAt(1);
            anim_bg1 = (GGraph)GetChildAt(2);
            anim_bg = (GGraph)GetChildAt(3);
            text_num = (GTextField)GetChildAt(5);
        }
    }
}
