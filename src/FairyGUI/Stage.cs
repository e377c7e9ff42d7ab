/*
 * Declares the order in which children render, a play-complete callback and the destroy methods.
 * Ascent and Destroy are zero, so each is the default of its enum.
 */
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public enum ChildrenRenderOrder
    {
        Ascent,
        Descent,
        Arch
    }

    public delegate void PlayCompleteCallback();

    public enum DestroyMethod
    {
        Destroy,
        Unload,
        None,
        ReleaseTemp,
        Custom
    }
}
