/*
 * Defines what a render target provides: a sort order plus before-update, update and reload hooks.
 */
using UnityEngine;

namespace FairyGUI
{
    public interface EMRenderTarget
    {
        int EM_sortingOrder { get; }
        void EM_BeforeUpdate();
        void EM_Update(UpdateContext context);
        void EM_Reload();
    }
}
