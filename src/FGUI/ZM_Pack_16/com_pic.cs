/*
 * Typed ZM_Pack_16 component wrapping one loader. After the base build, ConstructFromXML caches
 * child 1 as picture, and com_passunlock binds an instance as loader.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Pack_16
{
    public class com_pic : GComponent
    {
        public GLoader picture;
        public const string URL = "ui://5gv9hkgsvkof1b";

        public static com_pic CreateInstance()
        {
            return (com_pic)UIPackage.CreateObject("ZM_Pack_16", "com_pic");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            picture = (GLoader)GetChildAt(1);
        }
    }
}
