/*
 * Exposes the audio on/off settings by forwarding each property to the AudioManager singleton, so
 * the model keeps no audio state of its own and its lifecycle hooks do nothing.
 */
namespace GartaZa
{
    using UnityEngine;
    using FGUI.ZM_Setting_07;
    using FGUI.ZM_Common_01;

    public class PersonViewModel : BaseModel
    {
        
        public bool IsOpenMusic
        {
            set {
                SingletonUnity<AudioManager>.Instance.IsOpenBGM = value;
            }
            get {
                return SingletonUnity<AudioManager>.Instance.IsOpenBGM;
            }
        }

        public bool IsOpenEffect
        {
            set {
                SingletonUnity<AudioManager>.Instance.IsOpenEffect = value;
            }
            get {
                return SingletonUnity<AudioManager>.Instance.IsOpenEffect;
            }
        }

        /// <summary>
        /// A fixed public string field that no member of this class reads.
        /// </summary>
        public string LangIdKey = "LangIdKey";

        protected override void OnInit() {}
        protected override void OnDispose() {}
        protected override void AddListener() {}
        protected override void RemoveListener() {}
    }
}
