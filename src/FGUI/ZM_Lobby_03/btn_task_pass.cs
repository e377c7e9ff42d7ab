/*
 * Typed ZM_Lobby_03 button that com_hall binds as btn_pass. After the base build, ConstructFromXML
 * caches child 1 as a progress bar, child 2 as a text field and child 3 as an image, skipping
 * child 0.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class btn_task_pass : GButton
    {
        public GProgressBar pass_pro;
        public GTextField number_text;
        public GImage red;
        public const string URL = "ui://gytj501c9eojh";

        public static btn_task_pass CreateInstance()
        {
            return (btn_task_pass)UIPackage.CreateObject("ZM_Lobby_03", "btn_task_pass");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            pass_pro = (GProgressBar)GetChildAt(1);
            number_text = (GTextField)GetChildAt(2);
            red = (GImage)GetChildAt(3);
        }
    }
}
