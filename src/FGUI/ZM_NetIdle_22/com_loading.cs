/*
 * Typed ZM_NetIdle_22 component that com_Netidle binds as its first child. After the base build,
 * ConstructFromXML caches child 1 as a loader and the first transition, leaving child 0 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_NetIdle_22
{
    public class com_loading : GComponent
    {
        public GLoader loader_gameicon;
        public Transition t0;
        public const string URL = "ui://x7vlnzzcjyke2";

        public static com_loading CreateInstance()
        {
            return (com_loading)UIPackage.CreateObject("ZM_NetIdle_22", "com_loading");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            loader_gameicon = (GLoader)GetChildAt(1);
            t0 = GetTransitionAt(0);
        }
    }
}
