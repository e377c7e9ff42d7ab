/*
 * Coin stack item that caches its one controller, cont_coin, alongside the constants Coin_more 0
 * and Coin_single 1 named after it.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Coins_101
{
    public class com_coins: GComponent
    {
        public const int Coin_more = 0;
        public const int Coin_single = 1;
        /// <summary>
        /// Per-instance copies; assigning one changes only that object and never the consts.
        /// </summary>
        public int _Coin_more = 0;
        public int _Coin_single = 1;
        public Controller cont_coin;
        public const string URL = "ui://iijr4nhsq8uc2";

        public static com_coins CreateInstance()
        {
            return (com_coins)UIPackage.CreateObject("ZM_Coins_101", "com_coins");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.cont_coin = this.GetControllerAt(0);
        }
    }
}
