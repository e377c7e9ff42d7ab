/*
 * Declares enums for sizing, alignment, flipping, blending, buttons, hit testing, focus, group
 * layout, material flags, overflow, screen fitting, popups and list layout. Every enum except
 * MaterialFlags takes sequential values from zero, so each stored integer follows declaration
 * order.
 */
using System;
using UnityEngine;

namespace FairyGUI
{
    public enum AutoSizeType
    {
        None,
        Both,
        Height,
        Shrink,
        Ellipsis
    }

    public enum AlignType
    {
        Left,
        Center,
        Right
    }

    public enum VertAlignType
    {
        Top,
        Middle,
        Bottom
    }

    public enum FlipType
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    /// <summary>
    /// Normal is zero, so an unset BlendMode means Normal. Inserting a member in the middle shifts
    /// the numbers of all the members after it.
    /// </summary>
    public enum BlendMode
    {
        Normal,
        None,
        Add,
        Multiply,
        Screen,
        Erase,
        Mask,
        Below,
        Off,
        One_OneMinusSrcAlpha,
        Custom1,
        Custom2,
        Custom3
    }

    public enum ButtonMode
    {
        Common,
        Check,
        Radio
    }

    public enum HitTestMode
    {
        Default,
        Raycast
    }

    public enum FocusRule
    {
        NotFocusable,
        Focusable,
        NavigationBase
    }

    public enum GroupLayoutType
    {
        None,
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Each value is a distinct power of two, so flags combine with bitwise OR and can be tested
    /// with AND. For example, Clipped | Grayed is 1 + 16 = 17.
    /// </summary>
    [Flags]
    public enum MaterialFlags
    {
        Clipped = 1,
        SoftClipped = 2,
        StencilTest = 4,
        AlphaMask = 8,
        Grayed = 16,
        ColorFilter = 32
    }

    public enum OverflowType
    {
        Visible,
        Hidden,
        Scroll
    }

    public enum FitScreen
    {
        None,
        FitSize,
        FitWidthAndSetMiddle,
        FitHeightAndSetCenter
    }

    public enum PopupDirection
    {
        Auto,
        Up,
        Down
    }

    public enum ListLayoutType
    {
        SingleColumn,
        SingleRow,
        FlowHorizontal,
        FlowVertical,
        Pagination
    }

}
