
/*
 * Settings model with no state of its own: the music and effect flags read and write the
 * AudioManager singleton directly, so every get reflects AudioManager's current value, and the
 * lifecycle hooks are empty.
 */
namespace GartaZa
{
    public class ArrowSettingModel : BaseModel
    {
        public string LangIdKey = "LangIdKey";
        public bool IsOpenMusic 
        {
            get => SingletonUnity<AudioManager>.Instance.IsOpenBGM;
            set => SingletonUnity<AudioManager>.Instance.IsOpenBGM = value;
        }
        public bool IsOpenEffect 
        {
            get => SingletonUnity<AudioManager>.Instance.IsOpenEffect;
            set => SingletonUnity<AudioManager>.Instance.IsOpenEffect = value;
        }
        protected override void OnInit() { }
        protected override void OnDispose() { }
        protected override void AddListener() { }
        protected override void RemoveListener() { }
    }

}
