/*
 * Lists ways to scale content to fit; None is zero, so it is the default.
 */
namespace FairyGUI
{
    public enum FillType
    {
        None,
        Scale,
        ScaleMatchHeight,
        ScaleMatchWidth,
        ScaleFree,
        ScaleNoBorder
    }
}
