using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 音频管理器
    /// Music plays on one looping AudioSource, sound effects on a small set of sources reused
    /// once they are done. The music and effect switches are saved in PlayerPrefs ("IsOpenBGM",
    /// "IsOpenEffect", both on by default). The UI sound volume the settings keep in PlayerPrefs
    /// ("soundVolume") is restored into GRoot at start and sets the effects' volume. Clips are
    /// loaded by name from the "Audio" asset folder and kept; a name that does not load is not
    /// tried again.
    /// </summary>
    public sealed class AudioManager : BaseUnityManager<AudioManager>
    {
        private const string IsOpenBGMKey = "IsOpenBGM";
        private const string IsOpenEffectKey = "IsOpenEffect";
        private const string SoundVolumeKey = "soundVolume";
        private const string AudioAssetUrl = "Audio";

        /// <summary>
        /// Music volume while an effect that asks for focus is playing.
        /// </summary>
        private const float DuckedBGMVolume = 0.3f;

        /// <summary>
        /// Effects that can sound at once; past that the oldest source is reused.
        /// </summary>
        private const int MaxEffectSources = 8;

        private AudioSource bgmSource;

        private readonly List<AudioSource> effectSources = new List<AudioSource>();

        private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        private string currBGMName;

        private bool currBGMLoop = true;

        private int focusEffectCount;

        private int nextReusedSource;

        /// <summary>
        /// 背景音乐开关; turning it off stops the music, turning it on starts the last one again.
        /// </summary>
        public bool IsOpenBGM
        {
            get { return PlayerPrefs.GetInt(IsOpenBGMKey, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(IsOpenBGMKey, value ? 1 : 0);
                PlayerPrefs.Save();
                if (value)
                {
                    if (!string.IsNullOrEmpty(currBGMName) && !BGMSource.isPlaying)
                    {
                        PlayBGM(currBGMName, currBGMLoop);
                    }
                }
                else
                {
                    BGMSource.Stop();
                }
            }
        }

        /// <summary>
        /// 音效开关
        /// </summary>
        public bool IsOpenEffect
        {
            get { return PlayerPrefs.GetInt(IsOpenEffectKey, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(IsOpenEffectKey, value ? 1 : 0);
                PlayerPrefs.Save();
                if (!value)
                {
                    foreach (AudioSource source in effectSources)
                    {
                        source.Stop();
                    }
                }
            }
        }

        private AudioSource BGMSource
        {
            get
            {
                if (bgmSource == null)
                {
                    bgmSource = gameObject.AddComponent<AudioSource>();
                    bgmSource.playOnAwake = false;
                    bgmSource.loop = true;
                }

                return bgmSource;
            }
        }

        public override void Init()
        {
            base.Init();
            GRoot.inst.soundVolume = PlayerPrefs.GetFloat(SoundVolumeKey, 1f);
        }

        /// <summary>
        /// 播放背景音乐. The name is kept even while music is off, so it starts when music is
        /// turned on.
        /// </summary>
        public void PlayBGM(string bgmName, bool isLoop = true)
        {
            currBGMName = bgmName;
            currBGMLoop = isLoop;
            if (!IsOpenBGM || string.IsNullOrEmpty(bgmName))
            {
                return;
            }

            LoadClip(bgmName, clip =>
            {
                if (clip == null || currBGMName != bgmName || !IsOpenBGM)
                {
                    return;
                }

                AudioSource source = BGMSource;
                source.clip = clip;
                source.loop = isLoop;
                ApplyBGMVolume();
                source.Play();
            });
        }

        public void StopBGM()
        {
            currBGMName = null;
            BGMSource.Stop();
        }

        /// <summary>
        /// 播放音效, after delay seconds. Nothing plays while effects are off or the UI sound
        /// volume is 0. An effect that needs focus lowers the music while it plays.
        /// </summary>
        public void PlayDynamicEffect(string effectName, float delay = 0f, bool isLoop = false, bool needFocus = false)
        {
            if (!IsOpenEffect || string.IsNullOrEmpty(effectName))
            {
                return;
            }

            if (delay > 0f)
            {
                StartCoroutine(PlayEffectLater(effectName, delay, isLoop, needFocus));
            }
            else
            {
                PlayEffect(effectName, isLoop, needFocus);
            }
        }

        /// <summary>
        /// 默认按钮点击音效 (FairyGUI's button sound)
        /// </summary>
        public void InitDefaultButtonClickSound(string soundName)
        {
            LoadClip(soundName, clip =>
            {
                UIConfig.buttonSound = clip != null ? new NAudioClip(clip) : null;
            });
        }

        private IEnumerator PlayEffectLater(string effectName, float delay, bool isLoop, bool needFocus)
        {
            yield return new WaitForSeconds(delay);
            if (IsOpenEffect)
            {
                PlayEffect(effectName, isLoop, needFocus);
            }
        }

        private void PlayEffect(string effectName, bool isLoop, bool needFocus)
        {
            float volume = GRoot.inst.soundVolume;
            if (volume <= 0f)
            {
                return;
            }

            LoadClip(effectName, clip =>
            {
                if (clip == null)
                {
                    return;
                }

                AudioSource source = GetFreeEffectSource();
                source.clip = clip;
                source.loop = isLoop;
                source.volume = volume;
                source.Play();
                if (needFocus && !isLoop)
                {
                    StartCoroutine(LowerBGMWhilePlaying(clip.length));
                }
            });
        }

        private IEnumerator LowerBGMWhilePlaying(float seconds)
        {
            focusEffectCount++;
            ApplyBGMVolume();
            yield return new WaitForSecondsRealtime(seconds);
            focusEffectCount--;
            ApplyBGMVolume();
        }

        private void ApplyBGMVolume()
        {
            BGMSource.volume = focusEffectCount > 0 ? DuckedBGMVolume : 1f;
        }

        private AudioSource GetFreeEffectSource()
        {
            foreach (AudioSource source in effectSources)
            {
                if (!source.isPlaying)
                {
                    return source;
                }
            }

            if (effectSources.Count >= MaxEffectSources)
            {
                nextReusedSource = (nextReusedSource + 1) % effectSources.Count;
                effectSources[nextReusedSource].Stop();
                return effectSources[nextReusedSource];
            }

            AudioSource newSource = gameObject.AddComponent<AudioSource>();
            newSource.playOnAwake = false;
            effectSources.Add(newSource);
            return newSource;
        }

        private void LoadClip(string clipName, System.Action<AudioClip> onLoaded)
        {
            AudioClip clip;
            if (clips.TryGetValue(clipName, out clip))
            {
                onLoaded(clip);
                return;
            }

            Singleton<LoadKit>.Instance.LoadAudio(AudioAssetUrl, clipName, loadedClip =>
            {
                clips[clipName] = loadedClip;
                onLoaded(loadedClip);
            });
        }
    }
}
