using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Data;

namespace Game.Manager
{
    /// <summary>
    /// 基于Unity标准API实现的极简音效管理器
    /// </summary>
    public partial class SoundFxManager
    {
        public const int AUDIO_CHANNEL_MUSIC = 0;
        public const int AUDIO_CHANNEL_SOUND = 1;
        public int MAX_CHANNEL_COUNT = 2;

        public List<string> soundCall = null;
        public int counter = 0;
        // 场景音乐
        private AudioSource m_SceneMusic = null;
        // 是否循环播放
        private bool m_Loop = false;

        // 是否启用本地音效
        public bool useLocalSound = false;

        public GameObject AudioListenerObj = null;//音乐播放，挂在那个gameobject上面


        public bool enableSound = true;        //是否播放声音

        private SoundFxManager()
        {
        }

        /// <summary>
        /// 指定一个静态属性，方便管理器对象的访问
        /// </summary>
        public static SoundFxManager instance
        {
            get; private set;
        }

        #region 背景音乐支持

        /// <summary>
        /// 播放背景音乐
        /// </summary>
        /// <param name="clip">背景音乐片段</param>
        /// <param name="delay">延迟</param>
        public AudioSource doPlayBG(string clip, float delay)
        {                

            // 销毁之前的音乐
            if (m_SceneMusic)
            {
                UnityEngine.Object.Destroy(m_SceneMusic.gameObject);
                Debug.Log("m_SceneMusic 不为空");
            }
            else
            {
                Debug.Log("m_SceneMusic 为空");
            }
                

            AudioClip audioclip = BundleManager.instance.getAudio(clip);

            GameObject go = new GameObject("Background Music");
            go.transform.position = new Vector3(0, 0, 0);
            m_SceneMusic = go.AddComponent<AudioSource>();
            m_SceneMusic.loop = false;
            m_SceneMusic.volume = Configuration.MUSIC_VOLUME;
            m_SceneMusic.clip = audioclip;
            m_SceneMusic.mute = !enableSound;

            soundCall = null;

            if(!string.IsNullOrEmpty(audioclip.name))
            {
                soundCall = Configuration.BG_MUSIC[audioclip.name];
            }
            
            counter = 0;

            if(soundCall != null && counter < soundCall.Count)
            {
                doPlaySound(soundCall[counter], soundCall[counter], soundCall[counter], false, delay, AUDIO_CHANNEL_MUSIC, AudioListenerObj);
                counter++;
            }

            return m_SceneMusic;
        }

        /// <summary>
        /// 场景过渡
        /// </summary>
        /// <param name="to">结束音效片段</param>
        public void changeSceneBG(string to)
        {
            AudioClip _fromClip = m_SceneMusic.clip;
            AudioClip _toClip = BundleManager.instance.getAudio(to);
            float _fromLength = _fromClip.length;                       // 渐出时长和起始音乐的时长一致
            Hashtable _fromArgs = new Hashtable();
            _fromArgs.Add("audiosource", m_SceneMusic.GetComponent<AudioSource>());
            _fromArgs.Add("from", Configuration.MUSIC_VOLUME);
            _fromArgs.Add("to", 0f);
            _fromArgs.Add("time", _fromLength);
            _fromArgs.Add("easetype", iTween.EaseType.linear);

            Hashtable _toArgs = new Hashtable();
            _toArgs.Add("audiosource", m_SceneMusic.GetComponent<AudioSource>());
            _toArgs.Add("from", 0f);
            _toArgs.Add("to", Configuration.MUSIC_VOLUME);
            _toArgs.Add("time", _fromLength);
            _toArgs.Add("easetype", iTween.EaseType.linear);

            iTween.StopByName(m_SceneMusic.gameObject, "soundToZero");
            iTween.StopByName(m_SceneMusic.gameObject, "soundToMax");

            if (enableSound)
            {
                iTween.ValueTo(m_SceneMusic.gameObject, iTween.Hash("name", "soundToZero", "from", Configuration.MUSIC_VOLUME, "to", 0f,
                    "time", _fromLength, "easeType", iTween.EaseType.linear, "onstart", "BGSoundTo0Start", "onupdate", "BGSoundToNUpdate",
                    "oncomplete", "BGSoundTo0Complete", "oncompletetarget", m_SceneMusic.gameObject, "oncompleteparams", _toClip));
            }
            else
            {
                iTween.ValueTo(m_SceneMusic.gameObject, iTween.Hash("name", "soundToZero", "from", Configuration.MUSIC_VOLUME, "to", 0f,
                    "time", _fromLength, "easeType", iTween.EaseType.linear, "onstart", "BGSoundTo0Start", "onupdate", "BGSoundToNUpdate",
                    "oncomplete", "BGSoundTo0WithCompleteWhenSoundDisable", "oncompletetarget", m_SceneMusic.gameObject, "oncompleteparams", _toClip));
            }
        }

        /// <summary>
        /// 切换BGM状态
        /// </summary>
        public void switchBGState()
        {
            if (enableSound)
            {
                if (m_SceneMusic)
                {
                    m_SceneMusic.mute = false;
                    m_SceneMusic.Pause();
                    m_SceneMusic.Play();
                }
                else
                {
                    return;
                }
            }
            else
            {
                // 如果没有开启声音
                if (m_SceneMusic && m_SceneMusic.isPlaying)
                {
                    m_SceneMusic.Pause();
                    m_SceneMusic.mute = false;
                }
            }

            counter = 0;
        }

        public void clearSoundCall()
        {
            soundCall = null;
        }

        #endregion

        #region 音效支持

        /// <summary>
        /// 定时器使用，播放声音
        /// </summary>
        /// <param name="fileName">名字</param>
        /// <param name="rootObj">对象</param>
        public GameObject playSoundEffect(string fileName, GameObject rootObj)
        {
            try
            {
                return playSoundEffect(fileName, rootObj, Configuration.SOUND_VOLUME, false);
            }
            catch (Exception exc)
            {
                Debug.LogError(exc.Message);
            }

            return null;
        }

        /// <summary>
        /// 设置通道的开关
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="mute"></param>
        public void OnSoundSettingChange(int channel, bool mute)
        {
            Component[] soundComponents = AudioListenerObj.transform.GetComponents<AudioSource>();

            ((AudioSource)soundComponents[channel]).enabled = mute;
        }

        /// <summary>
        /// 音效支持函数
        /// 清空所有音频通道
        /// </summary>
        public void clearAudioChannels()
        {
            AudioListenerObj = GameObject.Find("Game/UI/AudioPos");

            if (AudioListenerObj == null)
            {
                return;
            }

            if (AudioListenerObj.GetComponents<AudioSource>() == null)
            {
                return;
            }

            Component[] soundComponents = AudioListenerObj.GetComponents<AudioSource>();

            foreach (AudioSource audio in soundComponents)
            {
                if (audio.enabled)
                {
                    audio.loop = false;
                    audio.Stop();
                }
            }
        }

        public void clearAudioChannels(int channel)
        {
            Component[] soundComponents = AudioListenerObj.GetComponents<AudioSource>();

            if (((AudioSource)soundComponents[channel]).enabled)
            {
                ((AudioSource)soundComponents[channel]).loop = false;
                ((AudioSource)soundComponents[channel]).Stop();
            }
        }


        /// <summary>
        /// 播放音效
        /// </summary>
        /// <param name="clip">音频片段</param>
        /// <param name="pitch">速度</param>
        /// <param name="volume">声量</param>
        public AudioSource doPlaySound(string clip, string pitch, string volume, bool loop, float delay, int channel, GameObject root)
        {
            float vol = 0;

            if (!TextUtils.isBlank(volume))
            {
                vol = UIUtils.parseFloat(volume) / 100.0f;
            }

            return doPlaySound(clip, pitch, vol, loop, delay, channel, root);
        }

        /// <summary>
        /// 播放声效
        /// </summary>
        /// <param name="clip">起始声音</param>
        /// <param name="pitch">速度</param>
        /// <param name="volume">声量</param>
        private AudioSource doPlaySound(string clip, string pitch, float volume, bool loop, float delay, int channel, GameObject root)
        {
            float vol = volume;

            Pitch p;
            if (string.IsNullOrEmpty(pitch))
            {
                p = new Pitch();
                p.pitch = 1.0f;
            }
            else
            {
                if (Configuration.PITCH_DICT.ContainsKey(pitch))
                {
                    p = Configuration.PITCH_DICT[pitch];
                }
                else
                {
                    p = new Pitch();
                    p.pitch = 1.0f;
                }
            }

            int index = 0;
            if (channel == AUDIO_CHANNEL_MUSIC)
            {
                if (p.pitch == 1)
                {
                    index = 0;
                }
                else if (p.pitch == 1.2f)
                {
                    index = 1;
                }
                else if (p.pitch == 1.4f)
                {
                    index = 2;
                }
                else if (p.pitch == 1.6f)
                {
                    index = 3;
                }
                else if (p.pitch == 1.8f)
                {
                    index = 4;
                }
                else
                {
                    index = 0;
                    Debug.LogError("doPlaySound 音高不支持 " + p.pitch.ToString());
                }
            }

            Component[] components = root.GetComponents<AudioSource>();
            if (m_Loop && m_SceneMusic && loop == false)
            {
                #region
                // 这是在播放背景音乐，还有背景音乐没播完而且没有淡入参数，需要直接淡出
                if (delay == 0)
                {
                    Hashtable _fromArgs = new Hashtable();
                    _fromArgs.Add("audiosource", ((AudioSource)components[index]));
                    _fromArgs.Add("from", vol);
                    _fromArgs.Add("to", 0f);
                    _fromArgs.Add("time", 0.5f);
                    _fromArgs.Add("easetype", iTween.EaseType.linear);

                    Hashtable _toArgs = new Hashtable();
                    _toArgs.Add("audiosource", ((AudioSource)components[index]));
                    _toArgs.Add("from", 0f);
                    _toArgs.Add("to", vol);
                    _toArgs.Add("time", 0.5f);
                    _toArgs.Add("easetype", iTween.EaseType.linear);

                    iTween.StopByName(m_SceneMusic.gameObject, "soundToZero");
                    iTween.StopByName(m_SceneMusic.gameObject, "soundToMax");

                    if (enableSound)
                    {
                        ((AudioSource)components[index]).GetComponent<AudioSource>().volume = vol;
                        ((AudioSource)components[index]).GetComponent<AudioSource>().pitch = p.pitch;
                        ((AudioSource)components[index]).GetComponent<AudioSource>().clip = BundleManager.instance.getAudio(clip);
                        ((AudioSource)components[index]).GetComponent<AudioSource>().mute = false;
                        ((AudioSource)components[index]).GetComponent<AudioSource>().loop = p.loop;
                        ((AudioSource)components[index]).GetComponent<AudioSource>().enabled = true;
                        ((AudioSource)components[index]).GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        iTween.ValueTo(((AudioSource)components[index]).gameObject, iTween.Hash("name", "soundToZero", "from", vol, "to", 0f,
                            "time", 0.5f, "easeType", iTween.EaseType.linear, "onstart", "BGSoundTo0Start", "onupdate", "BGSoundToNUpdate",
                            "oncomplete", "BGSoundTo0WithCompleteWhenSoundDisable", "oncompletetarget", ((AudioSource)components[index]).gameObject));
                    }
                }
                else
                {
                    Hashtable _fromArgs = new Hashtable();
                    _fromArgs.Add("audiosource", ((AudioSource)components[index]));
                    _fromArgs.Add("from", vol);
                    _fromArgs.Add("to", 0f);
                    _fromArgs.Add("time", 0.5f);
                    _fromArgs.Add("easetype", iTween.EaseType.linear);

                    Hashtable _toArgs = new Hashtable();
                    _toArgs.Add("audiosource", ((AudioSource)components[index]));
                    _toArgs.Add("from", 0f);
                    _toArgs.Add("to", vol);
                    _toArgs.Add("time", 0.5f);
                    _toArgs.Add("easetype", iTween.EaseType.linear);

                    iTween.StopByName(m_SceneMusic.gameObject, "soundToZero");
                    iTween.StopByName(m_SceneMusic.gameObject, "soundToMax");

                    if (enableSound)
                    {
                        iTween.ValueTo(m_SceneMusic.gameObject, iTween.Hash("name", "soundToZero", "from", vol, "to", 0f,
                        "time", 0.5f, "easeType", iTween.EaseType.linear, "onstart", "BGSoundTo0Start", "onupdate", "BGSoundToNUpdate",
                        "oncomplete", "BGSoundTo0Complete", "oncompletetarget", m_SceneMusic.gameObject, "oncompleteparams", _fromArgs));
                    }
                    else
                    {
                        iTween.ValueTo(m_SceneMusic.gameObject, iTween.Hash("name", "soundToZero", "from", vol, "to", 0f,
                        "time", 0.5f, "easeType", iTween.EaseType.linear, "onstart", "BGSoundTo0Start", "onupdate", "BGSoundToNUpdate",
                        "oncomplete", "BGSoundTo0WithCompleteWhenSoundDisable", "oncompletetarget", m_SceneMusic.gameObject, "oncompleteparams", _fromArgs));
                    }

                    Hashtable _Args = new Hashtable();
                    _Args.Add("clip", clip);
                    _Args.Add("pitch", pitch);
                    _Args.Add("volume", volume);
                    _Args.Add("loop", loop);
                    _Args.Add("channel", channel);
                    _Args.Add("root", root);

                    iTween.StopByName(m_SceneMusic.gameObject, "soundDelay");

                    iTween.ValueTo(m_SceneMusic.gameObject, iTween.Hash("name", "soundDelay", "from", 0f, "to", 1f,
                    "time", Mathf.Max(0, delay - 0.2f), "easeType", iTween.EaseType.linear, "onstart", "SwitchSoundTo",
                    "oncomplete", "SwitchSoundToComplete", "oncompletetarget", m_SceneMusic.gameObject, "oncompleteparams", _Args));

                    return null;
                }
                #endregion
            }
            else
            {
                #region
                if (enableSound)
                {
                    ((AudioSource)components[index]).GetComponent<AudioSource>().volume = vol;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().pitch = p.pitch;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().clip = BundleManager.instance.getAudio(clip);
                    ((AudioSource)components[index]).GetComponent<AudioSource>().mute = false;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().loop = loop;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().enabled = true;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().Play();
                }
                else
                {
                    ((AudioSource)components[index]).GetComponent<AudioSource>().volume = 0;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().pitch = p.pitch;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().clip = BundleManager.instance.getAudio(clip);
                    ((AudioSource)components[index]).GetComponent<AudioSource>().mute = false;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().loop = loop;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().enabled = true;
                    ((AudioSource)components[index]).GetComponent<AudioSource>().Play();
                }
                #endregion
            }

            return (AudioSource)components[index];
        }
        #endregion
    }
}
