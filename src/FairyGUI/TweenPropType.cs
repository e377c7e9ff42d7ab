using System;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// None is 0. Values follow declaration order, so inserting a member shifts the value of every
    /// member after it.
    /// </summary>
    public enum TweenPropType
    {
        None,
        /// <summary>
        /// Coordinates
        /// </summary>
        X,
        /// <summary>
        /// Coordinates
        /// </summary>
        Y,
        /// <summary>
        /// Coordinates
        /// </summary>
        Z,
        /// <summary>
        /// Coordinates
        /// </summary>
        XY,
        /// <summary>
        /// Coordinates
        /// </summary>
        Position,
        /// <summary>
        /// Width
        /// </summary>
        Width,
        /// <summary>
        /// Height
        /// </summary>
        Height,
        /// <summary>
        /// Width and Height
        /// </summary>
        Size,
        /// <summary>
        /// The members from here on have no doc comments; their values still continue in order
        /// after Size.
        /// </summary>
        ScaleX,
        ScaleY,
        Scale,
        Rotation,
        RotationX,
        RotationY,
        Alpha,
        Progress
    }
}
