/*
 * Typed ZM_Lobby_03 button; com_hall binds two of them. After the base builds its children,
 * ConstructFromXML caches child 1 as a graph and child 2 as a text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class btn_play : GButton
    {
        public GGraph btn_parent;
        public GTextField text_lv;
        public const string URL = "ui://gytj501cun4ap";

        public static btn_play CreateInstance()
        {
            return (btn_play)UIPackage.CreateObject("ZM_Lobby_03", "btn_play");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btn_parent = (GGraph)GetChildAt(1);
            text_lv = (GTextField)GetChildAt(2);
        }
    }
}
