/*
 * Pooled parameter object for FXWndUI.PlayFx. Get takes an instance from a shared ObjectPool and
 * fills it, and Release clears its events, duration, position and type flag before returning it to
 * the pool.
 */
using UnityEngine;

namespace GartaZa
{
    public class FxPlayData
    {
        public bool isParticleSystem = true;
        public float duration;
        public Fx_Type fxType;
        public Vector2 startPot;
        public int size = 100;
        public System.Action<GameObject> startEvent;
        public System.Action<GameObject> endEvent;
        private static ObjectPool<FxPlayData> _Pool=new ObjectPool<FxPlayData>();
        
        /// <summary>
        /// Vector2.zero means the centre of the FairyGUI root, so a 1080×1920 root gives (540,
        /// 960). A zero duration becomes one second.
        /// </summary>
        public static FxPlayData Get(Fx_Type fx_Type, float _duration, Vector2 _pot)
        {
            var temp = _Pool.Get();
            //播放区域中心
            if (_pot == Vector2.zero)
            {
                temp.startPot = FairyGUI.GRoot.inst.size / 2;
            }
            else
            {
                temp.startPot = _pot;   
            }
            if (_duration == 0)
            {
                temp.duration = 1f;
            }
            else
            {
                temp.duration = _duration;   
            }
            temp.fxType = fx_Type;
            
            return temp;
        }

        public static void Release(FxPlayData data)
        {
            data.duration = 0;
            data.startEvent = null;
            data.endEvent = null;
            data.isParticleSystem = true;
            //坐标清空
            data.startPot = Vector2.zero;
            _Pool.Release(data); 
        }
    }
}
