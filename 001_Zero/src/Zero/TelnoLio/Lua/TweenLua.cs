using UnityEngine;
using DG.Tweening;
using Zero.TelnoLio;

namespace Zero.TelnoLio.Lua
{
    /// <summary>
    /// lua 版的tween 动画执行体
    /// </summary>
    public class TweenLua
    {
        /// <summary>
        /// Every method below forwards to this tween, so it must be non-null when the wrapper is
        /// built.
        /// </summary>
        private Tween _tween;

        public TweenLua(Tween tween)
        {
            _tween = tween;
        }

        /// <summary>
        /// 播放
        /// </summary>
        public void Play()
        {
            _tween.Play();
        }
        /// <summary>
        /// 重新播放
        /// </summary>
        public void Restart()
        {
            _tween.Restart();
        }
        /// <summary>
        /// 正向播放
        /// </summary>
        public void PlayForward()
        {
            _tween.PlayForward();
        }
        /// <summary>
        /// 反向播放
        /// </summary>
        public void PlayBackwards()
        {
            _tween.PlayBackwards();
        }
        /// <summary>
        /// 暂停播放
        /// </summary>
        public void Pause()
        {
            _tween.Pause();
        }
        /// <summary>
        /// 是否开启
        /// </summary>
        /// <returns></returns>
        public bool IsActive()
        {
            return _tween.IsActive();
        }
        /// <summary>
        /// 是否播放
        /// </summary>
        /// <returns></returns>
        public bool IsPlaying()
        {
            return _tween.IsPlaying();
        }
        /// <summary>
        /// 是否完成
        /// </summary>
        /// <returns></returns>
        public bool IsComplete()
        {
            return _tween.IsComplete();
        }
        /// <summary>
        /// 杀死动画
        /// </summary>
        /// <param name="complete">杀死前是否立即完成动画</param>
        public void Kill(bool complete)
        {
            _tween.Kill(complete);
        }
        
    }
}
