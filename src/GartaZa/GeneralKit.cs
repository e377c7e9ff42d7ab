/*
 * Wraps Unity's object creation and destruction. Destroy skips null or already destroyed objects,
 * because Unity's comparison treats those as null.
 */
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 数据相关
    /// </summary>
    public static class GeneralKit
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            return Object.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
    }
}
