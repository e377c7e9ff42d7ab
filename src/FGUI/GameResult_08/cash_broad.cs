/*
 * Wraps cash_broad, exposing its rich text field as cast_text and its first two transitions as t0
 * and t1.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.GameResult_08
{
    public class cash_broad : GComponent
    {
        public GRichTextField cast_text;
        public Transition t0;
        public Transition t1;

        public const string URL = "ui://8sjqw0q3cgqgm";

        public static cash_broad CreateInstance()
        {
            return (cash_broad)UIPackage.CreateObject("GameResult_08", "cash_broad");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            cast_text = (GRichTextField)GetChildAt(0);
            // t0 and t1 follow the component's transition order, and GetTransitionAt throws if
            // fewer than two exist.
            t0 = GetTransitionAt(0);
            t1 = GetTransitionAt(1);
        }
    }
}
