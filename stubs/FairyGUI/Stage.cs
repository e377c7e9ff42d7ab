// Stand-in for FairyGUI's Stage: the top of the display tree. Touch events bubble up to it; it
// holds the last touch position and the object with the keyboard focus; sounds are not played.
using UnityEngine;

namespace FairyGUI
{
    public class Stage : DisplayObject
    {
        private static Stage _inst;

        private Stage()
            : base("Stage")
        {
        }

        public static Stage inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new Stage();
                }
                return _inst;
            }
        }

        // Where the last touch was, in stage coordinates.
        public Vector2 touchPosition { get; internal set; }

        // The object with the keyboard focus (a text input being typed in), or null.
        public GObject focus { get; internal set; }

        public EventListener onTouchBegin
        {
            get { return GetEventListener("onTouchBegin"); }
        }

        public EventListener onTouchEnd
        {
            get { return GetEventListener("onTouchEnd"); }
        }

        // Nothing is played.
        public void PlayOneShotSound(AudioClip clip, float volumeScale)
        {
        }
    }
}
