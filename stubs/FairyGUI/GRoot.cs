// Stand-in for FairyGUI's GRoot, UIContentScaler and UIConfig: the root of the UI tree, as large
// as the engine's Screen (content scale factor 1), and the UI-wide settings.
using UnityEngine;

namespace FairyGUI
{
    public class GRoot : GComponent
    {
        private static GRoot _inst;

        public static GRoot inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GRoot();
                    _inst.name = "GRoot";
                }
                _inst.SetSize(Screen.width, Screen.height);
                return _inst;
            }
        }

        // The volume of UI sounds (button clicks), 0 to 1.
        public float soundVolume { get; set; } = 1;
    }

    // The UI is not scaled: one GRoot unit is one screen pixel.
    public class UIContentScaler
    {
    }

    public class UIConfig
    {
        // The font of texts that name none.
        public static string defaultFont = string.Empty;

        // The sound of button clicks (none unless the game sets one).
        public static NAudioClip buttonSound;

        public static float buttonSoundVolumeScale = 1;
    }
}
