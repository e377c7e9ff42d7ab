/*
 * No-ads button that, after the base build, caches controller 0 as state, children 0 and 1 as the
 * ad and pack images, and transitions 0 and 1 as t0 and t1.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_noads: GButton
    {
        public const int State_ = 0;
        public int _State_ = 0;
        public Controller state;
        public GImage img_ad;
        public GImage img_pack;
        public Transition t0;
        public Transition t1;
        public const string URL = "ui://o9974uc5vkof5k";

        public static btn_noads CreateInstance()
        {
            return (btn_noads)UIPackage.CreateObject("ZM_Common_01", "btn_noads");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.state = this.GetControllerAt(0);
            this.img_ad = (GImage)this.GetChildAt(0);
            this.img_pack = (GImage)this.GetChildAt(1);
            // Transitions are also fetched by position, so reordering them in the package swaps t0
            // and t1.
            this.t0 = this.GetTransitionAt(0);
            this.t1 = this.GetTransitionAt(1);
        }
    }
}
