/*
 * Declares two interfaces: a filter bound to a display object, with update and dispose, and a hit
 * test of a local point against a content rectangle.
 */
using UnityEngine;

namespace FairyGUI
{
    public interface IFilter
    {
        DisplayObject target { get; set; }
        void Update();
        void Dispose();
    }

    public interface IHitTest
    {
        bool HitTest(Rect contentRect, Vector2 localPoint);
    }
}
