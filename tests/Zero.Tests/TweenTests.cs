using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;
using Zero.TelnoLio.Lua;

namespace Zero.Tests
{
    [Collection("game")]
    public class TweenTests
    {
        static object[] Lua(object tween, string method, params object[] args) => Game.Lua("TestTween.Call", new[] { tween, method }.Concat(args).ToArray());
        static object[] State(bool active, bool playing, bool complete) => new object[] { active, playing, complete };

        /// <summary>Job 15: Lua controls a tween the game built through TweenLua's wrap: Pause holds, Play goes on, Restart
        /// starts over, PlayBackwards returns, Kill(true) completes at once; IsActive/IsPlaying/IsComplete tell the state.</summary>
        [Fact]
        public void LuaControlsATweenTheGameBuilt()
        {
            double value = -1;
            TweenLua tween = DOTweenLua.ToSet(v => value = v, 0, 10, 1);
            Engine.RunFrames(10);
            Assert.InRange(value, 0.1, 9.9);
            Assert.Equal(State(true, false, false), Lua(tween, "Pause").Take(3));
            double held = value;
            Engine.RunFrames(5);
            Assert.Equal(held, value);
            Assert.Equal(State(true, true, false), Lua(tween, "Play").Take(3));
            Engine.RunFrames(2);
            Assert.True(value > held);
            Lua(tween, "Restart");
            Assert.Equal(0, value);
            Engine.RunFrames(5);
            Lua(tween, "PlayBackwards");
            Engine.RunFrames(10);
            Assert.Equal(0, value);
            Assert.Equal(State(true, false, false), Lua(tween, "IsActive").Take(3));
            Lua(tween, "PlayForward");
            Engine.RunFrames(2);
            Assert.True(value > 0);
            Assert.Equal(State(false, false, false), Lua(tween, "Kill", true).Take(3));
            Assert.Equal(10, value);

            object[] made = Lua(DOTween.To(v => value = v, 0, 1, 1), "New");
            Assert.Equal(State(true, true, false), made.Take(3));
            Assert.IsType<TweenLua>(made[3]);
        }

        // The setter reports one number of the value; it must move from start to end over the second's frames.
        static void Drives(Func<Action<float>, TweenLua> build, float start, float end)
        {
            var seen = new List<float>();
            TweenLua tween = build(seen.Add);
            Engine.RunFrames(35);
            Assert.False(tween.IsActive());
            Assert.InRange(seen.Count, 29, 32);
            Assert.InRange(seen[0], Math.Min(start, end) + 0.001f, Math.Max(start, end) - 0.001f);
            Assert.True(seen.Zip(seen.Skip(1), (a, b) => (b - a) * (end - start) >= 0).All(x => x));
            Assert.Equal(end, seen.Last(), 2);
        }

        /// <summary>Each DOTweenLua builder drives its setter from the start value to the end value over the frames.</summary>
        [Fact]
        public void EachBuilderDrivesItsSetterToTheEnd()
        {
            Drives(s => DOTweenLua.ToGetSet(() => 2, v => s((float)v), 10, 1), 2, 10);
            Drives(s => DOTweenLua.ToSet(v => s((float)v), 10, 2, 1), 10, 2);
            Drives(s => DOTweenLua.ToColor(() => Color.black, c => s(c.g), Color.white, 1), 0, 1);
            Drives(s => DOTweenLua.ToVector2(() => Vector2.zero, v => s(v.y), new Vector2(0, 10), 1), 0, 10);
            Drives(s => DOTweenLua.ToVector3(() => Vector3.zero, v => s(v.z), new Vector3(0, 0, 10), 1), 0, 10);
            Drives(s => DOTweenLua.ToVector4(() => Vector4.zero, v => s(v.w), new Vector4(0, 0, 0, 10), 1), 0, 10);
            Drives(s => DOTweenLua.ToQuaternion(() => Quaternion.identity, q => s(q.eulerAngles.y), new Vector3(0, 90, 0), 1), 0, 90);
            Drives(s => DOTweenLua.ToRect(() => new Rect(0, 0, 5, 5), r => s(r.width), new Rect(0, 0, 10, 5), 1), 5, 10);
            Drives(s => DOTweenLua.ToRectOffset(() => new RectOffset(), r => s(r.top), new RectOffset(0, 0, 10, 0), 1), 0, 10);
            Drives(s => DOTweenLua.ToStr(() => "", t => s(t.Length), "0123456789", 1), 0, 10);
            Drives(s => DOTweenLua.ToArray(() => Vector3.zero, v => s(v.x), new[] { new Vector3(10, 0, 0), new Vector3(20, 0, 0) }, new[] { 0.5, 0.5 }), 0, 20);
            Drives(s => DOTweenLua.ToAxis(() => new Vector3(0, 5, 0), v => s(v.y == 5 ? v.x : float.NaN), 10, 1, AxisConstraint.X), 0, 10);
        }
    }
}
