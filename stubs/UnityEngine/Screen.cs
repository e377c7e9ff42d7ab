// Stand-in for Unity's UnityEngine.Screen: the size comes from SCREEN_WIDTH/SCREEN_HEIGHT
// (default 750x1334); the safe area is the whole screen.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return ReadSize("SCREEN_WIDTH", 750); }
        }

        public static int height
        {
            get { return ReadSize("SCREEN_HEIGHT", 1334); }
        }

        public static Rect safeArea
        {
            get { return new Rect(0f, 0f, width, height); }
        }

        private static int ReadSize(string variable, int fallback)
        {
            string text = Environment.GetEnvironmentVariable(variable);
            return int.TryParse(text, out int value) && value > 0 ? value : fallback;
        }
    }
}
