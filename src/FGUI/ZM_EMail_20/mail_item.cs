/*
 * Mail row with a status controller (normal 0, expand 1) and three text fields for title, time and
 * content, cached by position after the base build.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_EMail_20
{
    public class mail_item: GComponent
    {
        public const int Status_normal = 0;
        public const int Status_expand = 1;
        public int _Status_normal = 0;
        public int _Status_expand = 1;
        public Controller status;
        public GTextField title;
        public GTextField text_time;
        public GTextField text_content;
        public const string URL = "ui://oi9nwct7gb0v3";

        public static mail_item CreateInstance()
        {
            return (mail_item)UIPackage.CreateObject("ZM_EMail_20", "mail_item");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.title = (GTextField)this.GetChildAt(2);
            this.text_time = (GTextField)this.GetChildAt(3);
            // Index 6 skips children 4 and 5, which stay unnamed; the cast throws if child 6 is
            // not a text field.
            this.text_content = (GTextField)this.GetChildAt(6);
        }
    }
}
