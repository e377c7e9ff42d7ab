/*
 * Typed ZM_Pack_16 component. Once the base has built its children and transitions,
 * ConstructFromXML caches children 0, 1 and 4 (two text fields and a button) and the first
 * transition.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Pack_16
{
    public class com_adcoming : GComponent
    {
        public GTextField money_text;
        public GButton btn_removead;
        public GTextField time_text;
        public Transition t0;
        public const string URL = "ui://5gv9hkgsrnhkl";

        public static com_adcoming CreateInstance()
        {
            return (com_adcoming)UIPackage.CreateObject("ZM_Pack_16", "com_adcoming");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            money_text = (GTextField)GetChildAt(0);
            btn_removead = (GButton)GetChildAt(1);
            // Children 2 and 3 get no field, so time_text sits at index 4.
            time_text = (GTextField)GetChildAt(4);
            t0 = GetTransitionAt(0);
        }
    }
}
