// Stand-in for FairyGUI's Timers: callbacks called after an interval, a number of times or
// endlessly, in the engine's frames (unscaled time; at most once a frame each).
using System.Collections.Generic;

namespace FairyGUI
{
    public class Timers
    {
        private class Entry
        {
            public float interval;
            public int repeat;
            public TimerCallback callback;
            public object param;
            public float elapsed;
        }

        private static Timers _inst;

        private readonly List<Entry> _entries = new List<Entry>();

        public static Timers inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new Timers();
                }
                return _inst;
            }
        }

        // interval in seconds; repeat: the number of calls, 0 or less for endless. Adding a
        // callback that is already there changes its timer.
        public void Add(float interval, int repeat, TimerCallback callback, object callbackParam)
        {
            if (callback == null)
            {
                return;
            }
            Entry entry = Find(callback);
            if (entry == null)
            {
                entry = new Entry();
                entry.callback = callback;
                _entries.Add(entry);
            }
            entry.interval = interval;
            entry.repeat = repeat;
            entry.param = callbackParam;
            entry.elapsed = 0;
            FairyGUIEngine.EnsureRunning();
        }

        private Entry Find(TimerCallback callback)
        {
            foreach (var entry in _entries)
            {
                if (entry.callback == callback)
                {
                    return entry;
                }
            }
            return null;
        }

        internal void Update(float deltaTime)
        {
            // Timers added while this runs wait for the next frame.
            foreach (var entry in _entries.ToArray())
            {
                entry.elapsed += deltaTime;
                if (entry.elapsed < entry.interval)
                {
                    continue;
                }
                entry.elapsed -= entry.interval;
                if (entry.elapsed < 0 || entry.elapsed > entry.interval)
                {
                    entry.elapsed = 0;
                }
                if (entry.repeat > 0)
                {
                    entry.repeat--;
                    if (entry.repeat == 0)
                    {
                        _entries.Remove(entry);
                    }
                }
                entry.callback(entry.param);
            }
        }
    }
}
