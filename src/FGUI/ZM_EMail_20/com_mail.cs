/*
 * Mail panel with a stage controller (none 0, more 1), a no-tips text, a gold button, the mail
 * list, a panel group and four show and hide transitions. All of them are fetched by position once
 * the base build has created them.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_EMail_20
{
    public class com_mail: GComponent
    {
        public const int Stage_none = 0;
        public const int Stage_more = 1;
        /// <summary>
        /// Per-instance copies of the consts above.
        /// </summary>
        public int _Stage_none = 0;
        public int _Stage_more = 1;
        public Controller stage;
        public GTextField text_noTips;
        public GButton com_gold;
        public GList list_mail;
        public GGroup panel;
        public Transition show1;
        public Transition show2;
        public Transition hide1;
        public Transition hide2;
        public const string URL = "ui://oi9nwct7m0oh0";

        public static com_mail CreateInstance()
        {
            return (com_mail)UIPackage.CreateObject("ZM_EMail_20", "com_mail");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.stage = this.GetControllerAt(0);
            this.text_noTips = (GTextField)this.GetChildAt(2);
            this.com_gold = (GButton)this.GetChildAt(3);
            this.list_mail = (GList)this.GetChildAt(4);
            this.panel = (GGroup)this.GetChildAt(5);
            // Transitions are taken in package order, 0 show1, 1 show2, 2 hide1 and 3 hide2, so
            // reordering them swaps the animations.
            this.show1 = this.GetTransitionAt(0);
            this.show2 = this.GetTransitionAt(1);
            this.hide1 = this.GetTransitionAt(2);
            this.hide2 = this.GetTransitionAt(3);
        }
    }
}
