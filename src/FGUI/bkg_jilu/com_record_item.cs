/*
 * Wraps com_record_item, binding the text fields name, lab_claim and time and the rich text field
 * num at child indices 1 to 4.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.bkg_jilu
{
    public class com_record_item : GComponent
    {
        /// <summary>
        /// This field hides the inherited name member, so item.name on a com_record_item reference
        /// yields the text field, not the object's name string.
        /// </summary>
        public GTextField name;
        public GTextField lab_claim;
        public GRichTextField num;
        public GTextField time;

        public const string URL = "ui://u5bqcwhxf6p04";

        public static com_record_item CreateInstance()
        {
            return (com_record_item)UIPackage.CreateObject("bkg_jilu", "com_record_item");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            name = (GTextField)GetChildAt(1);
            lab_claim = (GTextField)GetChildAt(2);
            // num is the only rich text field here, so it can render markup that the plain fields
            // show as raw text.
            num = (GRichTextField)GetChildAt(3);
            time = (GTextField)GetChildAt(4);
        }
    }
}
