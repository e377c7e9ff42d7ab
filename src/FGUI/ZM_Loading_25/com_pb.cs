/*
 * Progress-bar wrapper from ZM_Loading_25 that binds its fourth child as text_status and its first
 * transition as t0 after base construction; com_loading holds it as com_pb.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Loading_25
{
    public class com_pb : GProgressBar
    {
        public const string URL = "ui://yz7xhyy5k6ir2";

        public static com_pb CreateInstance()
        {
            return (com_pb)UIPackage.CreateObject("ZM_Loading_25", "com_pb");
        }

        public GTextField text_status;
        public Transition t0;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            text_status = (GTextField)GetChildAt(3);
            t0 = GetTransitionAt(0);
        }
    }
}
