/*
 * Ad-or-buy button with two switches, buy_state (ad 0, buy 1) and can_buy (can 0, cd 1), whose
 * numbers live in constants and instance fields. After the base build it caches both controllers,
 * two text fields and the img_saveingpot image by position.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_watchAd: GButton
    {
        public const int Buy_state_ad = 0;
        public const int Buy_state_buy = 1;
        public const int Can_buy_can = 0;
        public const int Can_buy_cd = 1;
        public int _Buy_state_ad = 0;
        public int _Buy_state_buy = 1;
        public int _Can_buy_can = 0;
        public int _Can_buy_cd = 1;
        public Controller buy_state;
        public Controller can_buy;
        public GTextField btn_text;
        public GTextField watch;
        public GImage img_saveingpot;
        public const string URL = "ui://o9974uc5b7ax1h";

        public static btn_watchAd CreateInstance()
        {
            return (btn_watchAd)UIPackage.CreateObject("ZM_Common_01", "btn_watchAd");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller order matters: index 0 is read as buy_state and index 1 as can_buy.
            this.buy_state = this.GetControllerAt(0);
            this.can_buy = this.GetControllerAt(1);
            this.btn_text = (GTextField)this.GetChildAt(2);
            this.watch = (GTextField)this.GetChildAt(3);
            this.img_saveingpot = (GImage)this.GetChildAt(6);
        }
    }
}
