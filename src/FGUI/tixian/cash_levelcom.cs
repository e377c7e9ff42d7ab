/*
 * Component from package tixian that holds three level_btn children at positions 0, 1 and 2 as
 * btn_0, btn_1 and btn_2.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class cash_levelcom : GComponent
    {
        public const string URL = "ui://md8tkwlzfzz842";

        public static cash_levelcom CreateInstance()
        {
            return (cash_levelcom)UIPackage.CreateObject("tixian", "cash_levelcom");
        }

        public level_btn btn_0;
        public level_btn btn_1;
        public level_btn btn_2;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Each cast throws InvalidCastException if the child at that index is not a level_btn
            // instance.
            btn_0 = (level_btn)GetChildAt(0);
            btn_1 = (level_btn)GetChildAt(1);
            btn_2 = (level_btn)GetChildAt(2);
        }
    }
}
