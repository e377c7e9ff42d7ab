/*
 * Panel with a state controller, a level text, two graph nodes, a nested component and transition
 * t0, cached by position after the base build.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Game_04
{
    public class com_open: GComponent
    {
        public Controller state;
        public GTextField text_level;
        public GGraph tips_node;
        public GGraph tips_node1;
        public GComponent com_tips;
        public Transition t0;
        public const string URL = "ui://g3iqdlgcopwg13";

        public static com_open CreateInstance()
        {
            return (com_open)UIPackage.CreateObject("ZM_Game_04", "com_open");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.state = this.GetControllerAt(0);
            this.text_level = (GTextField)this.GetChildAt(3);
            this.tips_node = (GGraph)this.GetChildAt(4);
            this.tips_node1 = (GGraph)this.GetChildAt(5);
            // Typed as a plain GComponent, so any subclass bound to this child's URL is reachable
            // only through a further cast.
            this.com_tips = (GComponent)this.GetChildAt(6);
            this.t0 = this.GetTransitionAt(0);
        }
    }
}
