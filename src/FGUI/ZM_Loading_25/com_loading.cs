/*
 * Component from ZM_Loading_25 whose only bound child, index 0, is the com_pb progress-bar
 * wrapper, and the cast throws if that child is of any other type.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Loading_25
{
    public class com_loading : GComponent
    {
        public const string URL = "ui://yz7xhyy5k6ir0";

        public static com_loading CreateInstance()
        {
            return (com_loading)UIPackage.CreateObject("ZM_Loading_25", "com_loading");
        }

        public com_pb com_pb;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            com_pb = (com_pb)GetChildAt(0);
        }
    }
}
