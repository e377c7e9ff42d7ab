/*
 * Gives timers three child GameObjects under this manager's own object, which act as containers.
 * Each Create call adds a new timer component to the matching container, sets its name and time
 * type, and returns it. The containers exist only after Init, so Create calls made before Init
 * find a null root.
 */
using UnityEngine;

namespace GartaZa
{
    public sealed class TimerIManager : BaseUnityManager<TimerIManager>
    {
        #region Unity.Object

        private GameObject simpleTimersRoot;
        private GameObject timersRoot;
        private GameObject heavyTimersRoot;

        #endregion


        #region 

        private void InitTimersRoot()
        {
            simpleTimersRoot = new GameObject("SimpleTimers");
            simpleTimersRoot.SetParent(gameObject, false);
            timersRoot = new GameObject("Timers");
            timersRoot.SetParent(gameObject, false);
            heavyTimersRoot = new GameObject("HeavyTimers");
            heavyTimersRoot.SetParent(gameObject, false);
        }

        public EasyTimer CreateSimpleTimer(string name, TimerTimeType type)
        {
            // Each call adds another component to the same shared object, so many timers live side
            // by side on one object, told apart by the name passed to SetTimer.
            var simpleTimer = simpleTimersRoot.AddComponent<EasyTimer>();
            simpleTimer.SetTimer(name, type);
            return simpleTimer;

        }

        public Timer CreateTimer(string name, TimerTimeType type)
        {
            var simpleTimer = timersRoot.AddComponent<Timer>();
            simpleTimer.SetTimer(name, type);
            return simpleTimer;
        }
        

        #endregion

        public override void Init()
        {
            base.Init();
            // Roots are created after base.Init, so they attach to this manager's gameObject.
            InitTimersRoot();
        }

    }
}
