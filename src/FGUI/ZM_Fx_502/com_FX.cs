/*
 * Wraps the com_FX component of package ZM_Fx_502 and, once the base has built it from XML, binds
 * its first child as the GGraph fx_Inis.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Fx_502
{
    public class com_FX : GComponent
    {
        public const string URL = "ui://wjt0ioiopqqv0";

        public static com_FX CreateInstance()
        {
            return (com_FX)UIPackage.CreateObject("ZM_Fx_502", "com_FX");
        }

        public GGraph fx_Inis;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            fx_Inis = (GGraph)GetChildAt(0);
        }
    }
}
