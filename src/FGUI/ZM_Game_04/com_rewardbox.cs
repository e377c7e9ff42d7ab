/*
 * Typed wrapper for the ZM_Game_04 reward box component. CreateInstance creates it from the
 * package. ConstructFromXML, run after the base has built children, controllers and transitions,
 * caches the first controller, five children and the first transition in public fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Game_04
{
    public class com_rewardbox : GComponent
    {
        /// <summary>
        /// _Switchgift_a has no initializer and so starts at 0, matching Switchgift_a;
        /// _Switchgift_b is set to 1.
        /// </summary>
        public int _Switchgift_a;
        public const int Switchgift_a = 0;
        public const int Switchgift_b = 1;
        public int _Switchgift_b = 1;
        public Controller switchgift;
        public GButton btn_close;
        public GTextField gold_text;
        public GTextField title1;
        public GComponent wheel;
        public GButton btn_lookad;
        public Transition t0;
        public const string URL = "ui://g3iqdlgccgqg1q";

        public static com_rewardbox CreateInstance()
        {
            return (com_rewardbox)UIPackage.CreateObject("ZM_Game_04", "com_rewardbox");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            switchgift = GetControllerAt(0);
            // Children 0 to 2 get no field, so binding starts at index 3 and runs without gaps to
            // 7; the package must keep this order for the casts to hold.
            btn_close = (GButton)GetChildAt(3);
            gold_text = (GTextField)GetChildAt(4);
            title1 = (GTextField)GetChildAt(5);
            wheel = (GComponent)GetChildAt(6);
            btn_lookad = (GButton)GetChildAt(7);
            t0 = GetTransitionAt(0);
        }
    }
}
