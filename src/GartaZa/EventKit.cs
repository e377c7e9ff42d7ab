/*
 * Toggles a 2D or 3D physics raycaster, assigning enabled only when it differs from the requested
 * state, so an unchanged component is not written again.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GartaZa
{
    /// <summary>
    /// 事件相关
    /// </summary>
    public static class EventKit
    {
        public static void Set2DRaycasterEnabled(Physics2DRaycaster com, bool enabled)
        {
            if (com.enabled != enabled)
            {
                com.enabled = enabled;
            }
        }

        public static void Set3DRaycasterEnabled(PhysicsRaycaster com, bool enabled)
        {
            if (com.enabled != enabled)
            {
                com.enabled = enabled;
            }
        }
    }
}
