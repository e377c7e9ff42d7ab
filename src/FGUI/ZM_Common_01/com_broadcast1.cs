/*
 * Broadcast strip that caches a record button, a nested com_broadcast_text1, two groups and
 * transitions t0 and t1, all by position after the base build.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class com_broadcast1: GComponent
    {
        public GButton btn_record;
        public com_broadcast_text1 broad_cast_text;
        public GGroup broad;
        public GGroup group_;
        public Transition t0;
        public Transition t1;
        public const string URL = "ui://o9974uc5mhxp5p";

        public static com_broadcast1 CreateInstance()
        {
            return (com_broadcast1)UIPackage.CreateObject("ZM_Common_01", "com_broadcast1");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.btn_record = (GButton)this.GetChildAt(0);
            // The cast succeeds only when ZM_Common_01Binder has bound this child's URL to
            // com_broadcast_text1 before creation.
            this.broad_cast_text = (com_broadcast_text1)this.GetChildAt(1);
            this.broad = (GGroup)this.GetChildAt(2);
            this.group_ = (GGroup)this.GetChildAt(3);
            this.t0 = this.GetTransitionAt(0);
            this.t1 = this.GetTransitionAt(1);
        }
    }
}
