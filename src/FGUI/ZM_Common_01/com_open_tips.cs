/*
 * Tip panel that caches child 2 as a level-limit text, child 3 as the panel group and transition 0
 * as t0, all after the base build.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class com_open_tips: GComponent
    {
        public GTextField text_level_limit;
        public GGroup panel;
        public Transition t0;
        public const string URL = "ui://o9974uc5m39de3r";

        public static com_open_tips CreateInstance()
        {
            return (com_open_tips)UIPackage.CreateObject("ZM_Common_01", "com_open_tips");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.text_level_limit = (GTextField)this.GetChildAt(2);
            this.panel = (GGroup)this.GetChildAt(3);
            // Transitions are counted separately from children, so index 0 here means the first
            // transition.
            this.t0 = this.GetTransitionAt(0);
        }
    }
}
