/*
 * GButton subclass that caches child 1 as the avatar loader once the base build has made its
 * children.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class head: GButton
    {
        public GLoader load_avatar;
        public const string URL = "ui://o9974uc5opwgh";

        public static head CreateInstance()
        {
            return (head)UIPackage.CreateObject("ZM_Common_01", "head");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.load_avatar = (GLoader)this.GetChildAt(1);
        }
    }
}
