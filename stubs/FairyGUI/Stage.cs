// Stand-in for FairyGUI's Stage: the game only plays its UI sounds through it, and sounds are not
// played.
using UnityEngine;

namespace FairyGUI
{
    public class Stage
    {
        private static Stage _inst;

        private Stage()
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

        // Nothing is played.
        public void PlayOneShotSound(AudioClip clip, float volumeScale)
        {
        }
    }
}
