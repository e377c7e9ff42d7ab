/*
 * Coin flight effect that caches an entry graph, a nested com_coins, an added-amount text and
 * transition t0 once the base build has made them.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Coins_101
{
    public class com_coinFly: GComponent
    {
        public GGraph fx_enter;
        public com_coins com_coins;
        public GTextField text_Add;
        public Transition t0;
        public const string URL = "ui://iijr4nhsq8uc0";

        public static com_coinFly CreateInstance()
        {
            return (com_coinFly)UIPackage.CreateObject("ZM_Coins_101", "com_coinFly");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.fx_enter = (GGraph)this.GetChildAt(0);
            // Works only when child 1's URL is bound to com_coins, as ZM_Coins_101Binder does;
            // otherwise the cast throws.
            this.com_coins = (com_coins)this.GetChildAt(1);
            this.text_Add = (GTextField)this.GetChildAt(2);
            this.t0 = this.GetTransitionAt(0);
        }
    }
}
