/*
 * Time constants and cached yield instructions that any coroutine can yield repeatedly without
 * allocating new ones.
 */
using UnityEngine;

namespace GartaZa
{
    public static class YieldConst
    {
        public const float Time10ms = 0.01f;
        public const float Time100ms = 0.1f;

        public static WaitForEndOfFrame WaitForEndOfFrame = new WaitForEndOfFrame();

        public static WaitForSeconds WaitFor100ms = new WaitForSeconds(0.1f);
    }
}
