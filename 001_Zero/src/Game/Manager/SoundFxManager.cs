/*
 * Plays background music and sound effects as a lazily created singleton. doPlaySound asks
 * getChannel for an AudioSource from one of two pools, music or sound effects, each capped at
 * MAX_CHANNEL_COUNT. It then loads the clip from Resources under "Zero/Sound/<path>/<clipName>"
 * and starts it. The scene's background track is kept in _normalBG, whose volume follows
 * _scene_volume; DOTween tweens drive that value through volumeGetter and volumeSetter to fade
 * tracks out and in. AudioListenerObj must be assigned before playing, because new channels are
 * parented under it and distances are measured from it.
 */
using UnityEngine;
using System.Collections.Generic;
using Zero;
using Zero.Game;
using Game.Manager;
using DG.Tweening;

namespace Game.Manager
{
    class AudioChannel : MonoBehaviour
    {
        private List<Transform> ts = new List<Transform>();
        public AudioChannel()
        {

        }
        public void doInit(Transform channel)
        {
            ts.Add(channel);
        }
        /// <summary>
        /// Each remembered transform that still exists is detached from its parent and moved to
        /// this object's position when this component is destroyed.
        /// </summary>
        void OnDestroy()
        {
            foreach (Transform t in ts)
            {
                if (t != null)
                {
                    t.parent = null;
                    t.position = transform.position;
                }
            }
        }

    }

	public class SoundFxManager
    {
        /// <summary>
        /// Incremented by clearSoundCall, which uses it to empty soundCall only on every second
        /// call.
        /// </summary>
        public int counter;
        /// <summary>
        /// Names of the effects requested through playSoundEffect.
        /// </summary>
        public List<string> soundCall = new List<string>();

        public const int AUDIO_CHANNEL_MUSIC = 0;
        public const int AUDIO_CHANNEL_SOUND = 1;

        public bool useLocalSound = true;
        public bool enableSound = true;

        /// <summary>
        /// Upper bound per pool. Once a pool holds this many channels, getChannel reuses the entry
        /// at index 0 instead of creating another.
        /// </summary>
        public int MAX_CHANNEL_COUNT = 16;
        public GameObject AudioListenerObj;
        private List<AudioSource> _soundFxList = new List<AudioSource>();
        private List<AudioSource> _musicList = new List<AudioSource>();

        /// <summary>
        /// The scene's current background track; volumeSetter and the fade tweens act only on this
        /// source.
        /// </summary>
        private AudioSource _normalBG;
        private string _scene_bg_base;
        /// <summary>
        /// Fade level of _normalBG from 0 to 1. The tweens animate this field, and volumeSetter
        /// copies it to the source.
        /// </summary>
        private float _scene_volume = 1;

        /// <summary>
        /// Holds the most recently started fade sequence.
        /// </summary>
        private DG.Tweening.Sequence switchSeq;

        /// <summary>
        /// Set when a new track was not yet playing at the moment its fade-in would have started;
        /// switchBGState clears it.
        /// </summary>
        private bool startFade;

        private SoundFxManager()
        {
            _instance = this;
        }

        private static SoundFxManager _instance = null;

        public static SoundFxManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SoundFxManager();
                }
                return _instance;
            }
        }

        /**
         * 开始播放背景音乐
         * @param	start 开始播放的时间点，为了模拟时间播放
         */
        public AudioSource doPlayBG(string bg_name, float start_time = 0)
        {
            // Background tracks load from "Zero/Sound/bg/<bg_name>", loop, and use a music
            // channel; with useLocalSound, playback begins start_time seconds into the clip.
            return doPlaySound("bg", "bg", bg_name, true, start_time, AUDIO_CHANNEL_MUSIC);
        }

        private float volumeGetter()
        {
            return _scene_volume;
        }

        /// <summary>
        /// DOTween setter. Each tween step stores the value and applies it to _normalBG, so fades
        /// reach the audio source without any per-frame code. max_vol scales the level and is 1
        /// here.
        /// </summary>
        private void volumeSetter(float volume)
        {
            _scene_volume = volume;

            float max_vol = 1f;
            if (_normalBG != null)
            {
                _normalBG.volume = _scene_volume * max_vol;
            }

        }

        private void startSceneBG()
        {
            // The new track is started before the old one is stopped. The old source's GameObject
            // is destroyed, and its entry is pruned from _musicList the next time getChannel scans
            // the pool.
            AudioSource tmpbg = doPlayBG(_scene_bg_base, 0);
            if (_normalBG != null)
            {
                _normalBG.Stop();
                GameObject.Destroy(_normalBG.gameObject);
            }
            _normalBG = tmpbg;

            // doPlayBG returns null when sound is off or no channel was obtained; in that case no
            // track is kept.
            if (_normalBG == null)
            {
                return;
            }
            // The new track starts silent, and the tween below raises _scene_volume from 0 to 1
            // over 5 seconds.
            _normalBG.volume = 0;

            _scene_volume = 0;


            bool isPause = false;

            if (isPause)
            {
                _normalBG.Pause();
            }
            else
            {
                if (_normalBG.isPlaying)
                {
                    switchSeq = DOTween.Sequence();
                    switchSeq.Append(DOTween.To(volumeGetter, volumeSetter, 1f, 5f));
                    startFade = false;
                }
                else
                {
                    // A track that is not playing gets no fade here. It stays at volume 0 until
                    // switchBGState fades it in.
                    startFade = true;
                }
            }


        }

        /**
        * 切换场景之后，变换音乐。如果游戏在loading，先等游戏播放完后淡出切换
        */
        public void changeSceneBG(string scene_bg_base)
        {
            if (_normalBG != null)
            {
                // Asking for the track that is already set does nothing, so the music is not
                // restarted.
                if (scene_bg_base != _scene_bg_base)
                {
                    // The name must be stored before the fade, because startSceneBG runs on
                    // completion and reads _scene_bg_base to pick the new track.
                    _scene_bg_base = scene_bg_base;
                    //游戏中，淡出
                    switchSeq = DOTween.Sequence();
                    // The id lets this sequence be addressed through DOTween's id-based calls.
                    switchSeq.id = "changeSceneBG";
                    // Fades _scene_volume to 0 over half a second; startSceneBG then swaps in the
                    // new track.
                    switchSeq.Append(DOTween.To(volumeGetter, volumeSetter, 0f, .5f));
                    switchSeq.OnComplete(startSceneBG);

                }
                else
                {
                    return;
                }
            }
            else
            {
                // With no track yet, the new one starts at once without a fade-out.
                _scene_bg_base = scene_bg_base;
                //没有背景音乐，则直接播放
                startSceneBG();
            }

        }

        /// <summary>
        /// Completion callback for switchBGState's fade. If the level ended at 0, the track is
        /// paused rather than left playing silently.
        /// </summary>
        private void switchEndCheck()
        {
            if (_normalBG != null && _scene_volume == 0)
            {
                _normalBG.Pause();
            }
        }

        /// <summary>
        /// Makes sure a background track exists and is playing, then fades it in over 3 seconds. If
        /// no track exists, one is created from _scene_bg_base at volume 0; an existing track that
        /// is stopped is resumed.
        /// </summary>
        public void switchBGState()
        {
            startFade = false;

            bool isPause = false;
            if (_normalBG == null)
            {
                _normalBG = doPlayBG(_scene_bg_base, 0);
                if (_normalBG != null)
                {
                    _normalBG.volume = 0;
                    if (isPause)
                    {
                        _normalBG.Pause();
                    }

                }
            }
            else
            {
                if (isPause)
                {
                    _normalBG.Pause();
                }
                else
                {
                    if (!_normalBG.isPlaying)
                    {
                        _normalBG.Play();
                    }
                }
            }
            if (!isPause)
            {
                // The tween starts from the current _scene_volume, not from the source's own
                // volume, and ends at 1.
                switchSeq = DOTween.Sequence();
                switchSeq.Append(DOTween.To(volumeGetter, volumeSetter, 1f, 3f));
                switchSeq.OnComplete(switchEndCheck);
            }
        }

        /**
        * 清空声音播放列表
        */
        public void clearSoundCall()
        {
            // Empties soundCall only on every second call. On the first call counter goes from 0
            // to 1 and nothing is cleared; on the next it reaches 2, which resets it to 0 and
            // clears the list.
            counter++;
            if (counter > 1)
            {
                counter = 0;
                soundCall.Clear();
            }

        }

        /// <summary>
        /// Plays the effect clip "Zero/Sound/effect/&lt;name&gt;" once on a sound channel placed at
        /// audioSource, or at the listener when audioSource is null. Returns the channel's
        /// GameObject, or null when nothing was played.
        /// </summary>
        public GameObject playSoundEffect(string name, GameObject audioSource)
        {
            soundCall.Clear();
            if (soundCall.IndexOf(name) != -1)
            {
                return null;
            }
            soundCall.Add(name);

            AudioSource played = doPlaySound(string.Empty, "effect", name, false, 0, AUDIO_CHANNEL_SOUND, audioSource);
            if (played == null)
            {
                return null;
            }
            return played.gameObject;
        }

        /// <summary>
        /// Destroys the channel objects of one pool and empties that pool; any other type value
        /// clears both pools. Once destroyed, references such as _normalBG compare equal to null
        /// under Unity's check.
        /// </summary>
        public void clearAudioChannels(int type)
        {
            if (type == AUDIO_CHANNEL_MUSIC)
            {
                foreach (AudioSource a in _musicList)
                {
                    if (a != null)
                    {
                        GameObject.Destroy(a.gameObject);
                    }
                }
                _musicList.Clear();
            }
            else if (type == AUDIO_CHANNEL_SOUND)
            {
                foreach (AudioSource a in _soundFxList)
                {
                    if (a != null)
                    {
                        GameObject.Destroy(a.gameObject);
                    }
                }
                _soundFxList.Clear();
            }
            else
            {
                clearAudioChannels();
            }
        }

        public void clearAudioChannels()
        {
            foreach (AudioSource a in _soundFxList)
            {
                if (a != null)
                {
                    GameObject.Destroy(a.gameObject);
                }
            }
            _soundFxList.Clear();

            foreach (AudioSource a in _musicList)
            {
                if (a != null)
                {
                    GameObject.Destroy(a.gameObject);
                }
            }
            _musicList.Clear();
        }

        /**
        * 声音设置有改变
        * 
        * @param	type 音频类型
        * @param	justVol 仅仅改变声音，而非声音开关
        */
        public void OnSoundSettingChange(int type, bool justVol = false)
        {
            // type must be one of the two channel constants, otherwise list stays null and the
            // loop below throws.
            List<AudioSource> list = null;
            if (type == AUDIO_CHANNEL_MUSIC)
            {
                list = _musicList;
            }
            else if (type == AUDIO_CHANNEL_SOUND)
            {
                list = _soundFxList;
            }
            bool soundEnabled = false;
            float max_vol = 1f;
            foreach (AudioSource source in list)
            {
                if (source == null)
                {
                    continue;
                }

                // With justVol, only the volume is reset to max_vol; nothing is started or
                // stopped.
                if (justVol)
                {
                    source.volume = max_vol;
                    continue;
                }

                if (soundEnabled && source != null)
                {
                    if (type == AUDIO_CHANNEL_MUSIC)
                    {
                        source.Pause();
                    }
                    else
                    {
                        source.Stop();
                        GameObject.Destroy(source.gameObject);
                    }
                }
                else
                {
                    // Otherwise each source returns to full volume, and sound effects are replayed
                    // only while no background track is playing.
                    source.volume = max_vol;

                    //如果打开了音效背景音乐就不播放
                    if (type != AUDIO_CHANNEL_MUSIC && (_normalBG == null || !_normalBG.isPlaying))
                    {
                        source.Play();
                    }

                }
            }
            // A music change that is not volume-only also restores the scene track through
            // switchBGState.
            if (type == AUDIO_CHANNEL_MUSIC && !justVol)
            {
                switchBGState();
            }
        }

        /**
        * @param  channelType 0:music 1:soundfx
        * @param  start_time default 0:播放起始点，单位为秒
        */
        public AudioSource doPlaySound(string des, string path, string clipName, bool isLoop, float start_time = 0, int channelType = AUDIO_CHANNEL_SOUND, GameObject audioSourceObj = null)
        {
            // Returns null when sounds are disabled or no channel is available, so callers must
            // handle a null source.
            if (!enableSound)
            {
                return null;
            }
            bool soundEnabled = false;
            if (soundEnabled)
            {
                return null;
            }
            AudioSource channel = getChannel(channelType, audioSourceObj);
            if (channel == null)
            {
                return null;
            }

            if (useLocalSound)
            {
                // The as cast yields null when the asset is missing or is not an AudioClip.
                channel.clip = Resources.Load("Zero/Sound/" + path + "/" + clipName) as AudioClip;
                channel.loop = isLoop;
                channel.playOnAwake = false;
                channel.time = start_time;

                channel.Play();
            }
            else
            {
                // Without local sound, the channel is only marked to survive scene loads and is
                // returned with no clip set and no playback.
                UnityEngine.Object.DontDestroyOnLoad(channel);
            }

            return channel;

        }

        /// <summary>
        /// Chooses an AudioSource for a play request. channelType must be AUDIO_CHANNEL_MUSIC or
        /// AUDIO_CHANNEL_SOUND, because any other value leaves channelList null.
        /// </summary>
        private AudioSource getChannel(int channelType, GameObject audioSourceObj)
        {

            AudioSource source = null;

            List<AudioSource> channelList = null;
            string soundName = string.Empty;

            if (channelType == AUDIO_CHANNEL_MUSIC)
            {
                channelList = _musicList;
                soundName = "music";
            }
            else if (channelType == AUDIO_CHANNEL_SOUND)
            {
                channelList = _soundFxList;
                soundName = "sound_fx";
            }

            int len = channelList.Count;
            // The pool is walked backwards so that RemoveAt on destroyed entries does not shift
            // indices that are still to be visited.
            for (int i = len - 1; i >= 0; i--)
            {
                AudioSource channel = channelList[i];
                // Unity's overloaded == reports destroyed sources as null, and those entries are
                // dropped from the pool.
                if (channel == null)
                {
                    channelList.RemoveAt(i);
                    continue;
                }
                if (!channel.gameObject.activeInHierarchy)
                {
                    continue;
                }

                // Only idle effect channels are reused. Music always gets a new channel, or the
                // entry at index 0 once the pool is at the cap.
                if (channelType != AUDIO_CHANNEL_MUSIC && !channel.isPlaying)
                {
                    source = channel;
                    break;
                }
            }
            if (source == null)
            {
                if (channelList.Count >= MAX_CHANNEL_COUNT)
                {
                    // Entry 0 is the earliest added channel still in the pool. It is taken even
                    // while it is playing.
                    source = channelList[0];
                }
                else
                {
                    // Names follow the pool size; for example, the fourth effect channel is named
                    // "sound_fx3".
                    GameObject channelObject = new GameObject(
                        soundName + channelList.Count
                        );

                    source = channelObject.AddComponent<AudioSource>();

                    if (audioSourceObj == null)
                    {
                        source.transform.parent = AudioListenerObj.transform;
                    }
                    else
                    {
                        source.transform.parent = audioSourceObj.transform;
                    }
                    source.transform.localPosition = Vector3.zero;
                    // Linear rolloff, with 3 as the minimum and 25 as the maximum distance.
                    source.rolloffMode = AudioRolloffMode.Linear;
                    source.maxDistance = 25;
                    source.minDistance = 3;
                    channelList.Add(source);
                }
            }

            if (source != null)
            {
                float max_vol = 1f;
                if (audioSourceObj == null)
                {
                    source.transform.localPosition = Vector3.zero;
                    source.GetComponent<AudioSource>().volume = max_vol;
                }
                else
                {
                    // Volume falls with distance from the listener. Up to 5 units it is full;
                    // between 5 and 15 it is 1.5 − 0.1 × distance, so 10 units gives 0.5 and 14
                    // gives 0.1. At 15 or more, null is returned, and a channel created above
                    // stays in the pool.
                    float distance = Vector3.Distance(audioSourceObj.transform.position, AudioListenerObj.transform.position);
                    if (distance >= 15)
                    {
                        source = null;
                    }
                    else if (distance > 5)
                    {
                        source.GetComponent<AudioSource>().volume = (1.5f - 0.1f * distance) * max_vol;
                    }
                    else
                    {
                        source.GetComponent<AudioSource>().volume = max_vol;
                    }
                }

            }

            return source;
        }


      
    }
}
