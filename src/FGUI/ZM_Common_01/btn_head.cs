/*
 * Head button that caches child 1 as a head component and child 3 as a VIP loader; the first cast
 * needs head bound to its URL beforehand.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_head: GButton
    {
        public head head;
        public GLoader vip_loader;
        public const string URL = "ui://o9974uc5emjh5e";

        public static btn_head CreateInstance()
        {
            return (btn_head)UIPackage.CreateObject("ZM_Common_01", "btn_head");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.head = (head)this.GetChildAt(1);
            this.vip_loader = (GLoader)this.GetChildAt(3);
        }
    }
}
