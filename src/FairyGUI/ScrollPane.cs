/*
 * Declares the scroll direction enum and the scroll bar display policy enum.
 */
namespace FairyGUI
{
    public enum ScrollType
    {
        Horizontal,
        Vertical,
        Both
    }

    public enum ScrollBarDisplayType
    {
        Default,
        Visible,
        Auto,
        Hidden
    }
}
