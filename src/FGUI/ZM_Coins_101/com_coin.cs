/*
 * Coin item from ZM_Coins_101 that holds an icon loader and a graph placeholder, both looked up by
 * child position after the base build.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Coins_101
{
    public class com_coin: GComponent
    {
        public GLoader icon;
        public GGraph lizhi;
        public const string URL = "ui://iijr4nhsq8uc1";

        public static com_coin CreateInstance()
        {
            return (com_coin)UIPackage.CreateObject("ZM_Coins_101", "com_coin");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.icon = (GLoader)this.GetChildAt(0);
            this.lizhi = (GGraph)this.GetChildAt(1);
        }
    }
}
