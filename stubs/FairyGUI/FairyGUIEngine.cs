// Stand-in for the per-frame driver of FairyGUI (its hidden engine objects): a MonoBehaviour on a
// hidden GameObject that is kept across scenes; its Update runs the FairyGUI timers, tweens and
// transitions with the engine's unscaled frame time.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    internal class FairyGUIEngine : MonoBehaviour
    {
        private static FairyGUIEngine _instance;
        private static readonly List<Transition> _transitions = new List<Transition>();

        // Makes the hidden GameObject with the driver if there is none (or it was destroyed).
        internal static void EnsureRunning()
        {
            if (_instance != null)
            {
                return;
            }
            var go = new GameObject("[FairyGUI]");
            go.hideFlags = HideFlags.HideInHierarchy;
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<FairyGUIEngine>();
        }

        internal static void AddTransition(Transition transition)
        {
            if (!_transitions.Contains(transition))
            {
                _transitions.Add(transition);
            }
            EnsureRunning();
        }

        private void Update()
        {
            float dt = Time.unscaledDeltaTime;
            Timers.inst.Update(dt);
            GTween.Update(dt);
            foreach (var t in _transitions.ToArray())
            {
                if (t.playing)
                {
                    t.Tick(dt);
                }
            }
            _transitions.RemoveAll(t => !t.playing);
        }
    }
}
