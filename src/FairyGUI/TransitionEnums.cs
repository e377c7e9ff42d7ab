/*
 * Declares a parameterless transition hook and the kinds of transition action. Unknown is last, so
 * adding a kind before it changes Unknown's integer value.
 */
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public delegate void TransitionHook();

    public enum TransitionActionType
    {
        XY,
        Size,
        Scale,
        Pivot,
        Alpha,
        Rotation,
        Color,
        Animation,
        Visible,
        Sound,
        Transition,
        Shake,
        ColorFilter,
        Skew,
        Text,
        Icon,
        Unknown
    }
}
