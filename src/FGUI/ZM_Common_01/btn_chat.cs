/*
 * Chat button that, once the base build has made its children, caches child 0 as an animation
 * parent graph and child 1 as the red image.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_chat: GButton
    {
        public GGraph ani_parent;
        public GImage red;
        public const string URL = "ui://o9974uc5kz402p";

        public static btn_chat CreateInstance()
        {
            return (btn_chat)UIPackage.CreateObject("ZM_Common_01", "btn_chat");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ani_parent = (GGraph)this.GetChildAt(0);
            this.red = (GImage)this.GetChildAt(1);
        }
    }
}
