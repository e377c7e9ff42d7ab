using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// App常驻对象
    /// FrameGo is the frame object made at launch (it carries LoveLegendCore). MonoManagerGo holds
    /// every MonoBehaviour manager; it is made on first use, under FrameGo when that exists.
    /// </summary>
    public static class AppObjConst
    {
        public static GameObject FrameGo;

        private static GameObject monoManagerGo;

        public static GameObject MonoManagerGo
        {
            get
            {
                if (monoManagerGo == null)
                {
                    monoManagerGo = new GameObject("[ Managers ]");
                    if (FrameGo != null)
                    {
                        monoManagerGo.transform.SetParent(FrameGo.transform, false);
                    }
                    else
                    {
                        Object.DontDestroyOnLoad(monoManagerGo);
                    }
                }

                return monoManagerGo;
            }
        }
    }
}
