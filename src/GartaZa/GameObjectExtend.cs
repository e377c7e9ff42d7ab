/*
 * Extension helpers that reparent a GameObject and set the layer on it and its children.
 */
using UnityEngine;

namespace GartaZa
{
    public static class GameObjectExtend
    {
        public static void SetParent(this GameObject gameObject, GameObject parentGo, bool worldPositionStays = false)
        {
            // A null or destroyed parent makes this a no-op.
            if (parentGo)
            {
                gameObject.transform.SetParent(parentGo.transform, worldPositionStays);
            }
        }

        public static void SetLayer(this GameObject gameObject, string layerName)
        {
            // Inactive children are not included, since includeInactive defaults to false.
            var trans = gameObject.transform.GetComponentsInChildren<Transform>();
            foreach (var transform in trans)
            {
                transform.gameObject.layer = LayerMask.NameToLayer(layerName);
            }
        }
    }
}
