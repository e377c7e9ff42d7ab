/*
 * Declares the fill method and the origin enums that go with it. Horizontal and vertical origins
 * have two values each; Origin90, Origin180 and Origin360 have four.
 */
namespace FairyGUI
{
    public enum FillMethod
    {
        None,
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    public enum OriginHorizontal
    {
        Left,
        Right
    }

    public enum OriginVertical
    {
        Top,
        Bottom
    }

    public enum Origin90
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// Origin180 and Origin360 share member names and order, so their integer values line up one to
    /// one.
    /// </summary>
    public enum Origin180
    {
        Top,
        Bottom,
        Left,
        Right
    }

    public enum Origin360
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
