using System.Linq;
using DG.Tweening;
using UnityEngine;
using Zero.TelnoLio;

namespace Zero.TelnoLio.Lua
{
    /// <summary>
    /// Bridges DOTween to script code, which passes numbers as double and functions as the typed
    /// delegates below.
    /// </summary>
    public class DOTweenLua : DOTween
    {
        /// <summary>
        /// Script-facing getter and setter signatures, one pair per tweened value type.
        /// </summary>
        public delegate double DOGetter();
        public delegate void DOSetter(double value);
        public delegate string DOGetterStr();
        public delegate void DOSetterStr(string value);
        public delegate Color DOGetterColor();
        public delegate void DOSetterColor(Color value);
        public delegate Quaternion DOGetterQuaternion();
        public delegate void DOSetterQuaternion(Quaternion value);
        public delegate Rect DOGetterRect();
        public delegate void DOSetterRect(Rect value);
        public delegate RectOffset DOGetterRectOffset();
        public delegate void DOSetterRectOffset(RectOffset value);
        public delegate Vector2 DOGetterVector2();
        public delegate void DOSetterVector2(Vector2 value);
        public delegate Vector3 DOGetterVector3();
        public delegate void DOSetterVector3(Vector3 value);
        public delegate Vector4 DOGetterVector4();
        public delegate void DOSetterVector4(Vector4 value);

        /// <summary>
        /// 构造 get set 补间动画
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToGetSet(DOGetter getter, DOSetter setter, double endValue, double duration)
        {
            // The getter is read once when the tween starts, to take the start value.
            Tween tween = DOTween.To(() =>
            {
                return (float)getter();
            }
            , (value) =>
            {
                setter(value);
            }
            , (float)endValue, (float)duration);

            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造set 补间动画
        /// </summary>
        /// <param name="setter"></param>
        /// <param name="startValue">补间起始值</param>
        /// <param name="endValue">补间结束值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToSet(DOSetter setter, double startValue, double endValue, double duration)
        {
            Tween tween = DOTween.To((value) =>
            {
                setter(value);
            }
            , (float)startValue,(float)endValue, (float)duration);

            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造RectOffset 补间动画
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToRectOffset(DOGetterRectOffset getter, DOSetterRectOffset setter, RectOffset endValue, double duration)
        {

            Tween tween = DOTween.To(() => getter(), (value) => setter(value), endValue, (float)duration);
            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造Rect 补间动画
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToRect(DOGetterRect getter, DOSetterRect setter, Rect endValue, double duration)
        {

            Tween tween = DOTween.To(() => getter(), (value) => setter(value), endValue, (float)duration);
            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造颜色值补间动画
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToColor(DOGetterColor getter, DOSetterColor setter, Color endValue, double duration)
        {

            Tween tween = DOTween.To(() => getter(), (value) => setter(value), endValue, (float)duration);
            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造Quaternion补间动画
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToQuaternion(DOGetterQuaternion getter, DOSetterQuaternion setter, Vector3 endValue, double duration)
        {

            Tween tween = DOTween.To(() => getter(), (value) => setter(value), endValue, (float)duration);
            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造Vector4补间动画
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToVector4(DOGetterVector4 getter, DOSetterVector4 setter, Vector4 endValue, double duration)
        {

            Tween tween = DOTween.To(() => getter(), (value) => setter(value), endValue, (float)duration);
            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造Vector3补间动画
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToVector3(DOGetterVector3 getter, DOSetterVector3 setter, Vector3 endValue, double duration)
        {

            Tween tween = DOTween.To(() => getter(), (value) => setter(value), endValue, (float)duration);
            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造Vector2补间动画
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToVector2(DOGetterVector2 getter, DOSetterVector2 setter, Vector2 endValue, double duration)
        {

            Tween tween = DOTween.To(() => getter(), (value) => setter(value), endValue, (float)duration);
            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造String补间动画
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToStr(DOGetterStr getter, DOSetterStr setter, string endValue, double duration)
        {

            Tween tween = DOTween.To(() => getter(), (value) => setter(value), endValue, (float)duration);
            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造Vector曲线补间动画
        /// 需要执行的Vector值这样填写比如 在起始点A达到约束点B1 约束点B2 最终点C 那么就应该为B1 B2 C
        /// 另外在period参数上也按照对应期间来写 A-B1 B1-B2 B2-C  period[1],period[2],period[3]
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <returns></returns>
        public static TweenLua ToArray(DOGetterVector3 getter, DOSetterVector3 setter,Vector3[] endValue, double[] duration)
        {

            // Converts each duration to float, e.g. {0.5, 1.0} becomes {0.5f, 1.0f}.
            float[] floatValues = new float[duration.Length];

            for (int i = 0; i < duration.Length; ++i)
            {
                floatValues[i] = (float)duration[i];
            }

            Tween tween = DOTween.ToArray(() => getter(), (value) => setter(value), endValue, floatValues);
            return new TweenLua(tween);
        }
        /// <summary>
        /// 构造带约束轴的补间 有x,y,z 可选
        /// </summary>
        /// <param name="getter">Get函数</param>
        /// <param name="setter">Set函数</param>
        /// <param name="endValue">动画执行值</param>
        /// <param name="duration">动画执行时间间隔 单位秒</param>
        /// <param name="ax">约束轴</param>
        /// <returns></returns>
        public static TweenLua ToAxis(DOGetterVector3 getter, DOSetterVector3 setter, double endValue, double duration, AxisConstraint ax)
        {

            Tween tween = DOTween.ToAxis(() => getter(), (value) => setter(value), (float)endValue, (float)duration,ax);
            return new TweenLua(tween);
        }




    }
}
