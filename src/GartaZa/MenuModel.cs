/*
 * Exposes the AudioManager singleton's background-music and sound-effect on/off flags as two
 * read/write properties, so the settings menu toggles audio through this model. Its lifecycle and
 * listener hooks do nothing.
 */
using UnityEngine;

namespace GartaZa
{
    public class MenuModel : BaseModel
    {
        public string LangIdKey = "LangIdKey";

        protected override void OnInit()
        {
        }

        /// <summary>
        /// Keeps no copy of its own: each get and set goes straight to the AudioManager's
        /// IsOpenBGM.
        /// </summary>
        public bool IsOpenMusic
        {
            get
            {
                return SingletonUnity<AudioManager>.Instance.IsOpenBGM;
            }
            set
            {
                SingletonUnity<AudioManager>.Instance.IsOpenBGM = value;
            }
        }

        public bool IsOpenEffect
        {
            get
            {
                return SingletonUnity<AudioManager>.Instance.IsOpenEffect;
            }
            set
            {
                SingletonUnity<AudioManager>.Instance.IsOpenEffect = value;
            }
        }



        protected override void OnDispose()
        {
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
            
        }

    }
}
