/*
 * Panel from ZM_Petty that binds child 2 as the text field text_reward and child 3 as the button
 * btn_get; com_petty_award holds an instance of it as com_get_panel.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Petty
{
    public class com_get_panel : GComponent
    {
        public const string URL = "ui://e9w4rbkqkbzo3";

        public static com_get_panel CreateInstance()
        {
            return (com_get_panel)UIPackage.CreateObject("ZM_Petty", "com_get_panel");
        }

        public GTextField text_reward;
        public GButton btn_get;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            text_reward = (GTextField)GetChildAt(2);
            btn_get = (GButton)GetChildAt(3);
        }
    }
}
