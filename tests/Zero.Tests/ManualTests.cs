/*
 * Tests the game's Manual input code through the Lua table TestManual. Call runs one of its
 * methods with arguments, and Take reads what a named Lua callback received, led by a flag for
 * whether it ran. Touches are injected with Engine.AddTouch and a frame step, then read back as
 * Gesture objects, and rays are cast at test colliders. Each test disposes the joystick or
 * restores the camera tag and objects it changed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Zero.Tests
{
    [Collection("game")]
    public class ManualTests
    {
        /// <summary>
        /// The first value says whether the callback ran since the previous Take. The tests rely on
        /// that by calling Take once before acting.
        /// </summary>
        static object[] Take(string callback) => Game.Lua("TestManual.Take", callback);
        static bool Called(string callback) => (bool)Take(callback)[0];
        /// <summary>
        /// The method name goes first, followed by its arguments, as one flat argument list.
        /// </summary>
        static void Call(string method, params object[] args) => Game.Lua("TestManual.Call", new object[] { method }.Concat(args).ToArray());

        /// <summary>
        /// Takes the callback once to clear it, injects one touch and runs a frame. Returns the
        /// Gesture Lua received, or null if the callback did not run.
        /// </summary>
        static Gesture Touch(float x, float y, TouchPhase phase, string callback)
        {
            Take(callback);
            Engine.AddTouch(new Vector2(x, y), phase);
            Engine.Step();
            object[] got = Take(callback);
            return (bool)got[0] ? (Gesture)got[1] : null;
        }

        // Job 11: Init from Lua puts an inactive joystick under the Canvas and tells Lua; touches reach Lua, which reads them; Dispose.
        [Fact]
        public void JoystickFromLuaAndTouchesReachLua()
        {
            // Clears the Done record so that only this Init's answer counts.
            Take("Done");
            Call("Init");
            // Init answers Lua later, so the test waits for Done before looking for the joystick.
            Assert.True(Game.Until(() => Called("Done")));
            var stick = GameObject.Find("JoyStickLayer").GetComponent<ETCJoystick>();
            Assert.Same(GameObject.Find("URoot/Canvas").transform, stick.transform.parent);
            Assert.False(stick.activated);
            Assert.False(stick.visible);
            Assert.NotNull(Object.FindObjectOfType<EasyTouch>());
            Assert.Same(stick.transform, stick.thumb.parent);

            int mark = Game.Mark();
            // Down at (100, 120), moved to (120, 120) for a delta of (20, 0), then released at
            // (130, 120) with the start still (100, 120).
            Assert.Equal(new Vector2(100, 120), Touch(100, 120, TouchPhase.Began, "TouchStart").position);
            Assert.Equal(new Vector2(20, 0), Touch(120, 120, TouchPhase.Moved, "Touch").deltaPosition);
            Assert.Equal(new Vector2(100, 120), Touch(130, 120, TouchPhase.Ended, "TouchEnd").startPosition);
            // The log lines are tab-separated with one decimal, so 100 prints as 100.0.
            Assert.Equal(new[] { "Manual.TouchStart\t100.0\t120.0", "Manual.Touch\t120.0\t120.0\t20.0\t0.0", "Manual.TouchEnd\t130.0\t120.0" },
                Game.LogSince(mark).Where(l => l.StartsWith("Manual.Touch"))); // the game's Manual read each gesture

            Call("Dispose");
            Assert.Null(GameObject.Find("JoyStickLayer"));
            // After Dispose, touches no longer reach Lua. The Ended touch releases the touch begun
            // here so none stays down.
            Assert.Null(Touch(100, 120, TouchPhase.Began, "TouchStart"));
            Touch(100, 120, TouchPhase.Ended, "TouchEnd");
        }

        // A second Init only tells Lua again; Dispose before the joystick has loaded cancels the load.
        [Fact]
        public void SecondInitOnlyTellsLuaAndEarlyDisposeCancels()
        {
            Take("Done");
            Call("Init");
            Call("Dispose");
            // Runs out the limit of 1 on a condition that never holds, giving a load that was not
            // cancelled time to answer.
            Game.Until(() => false, 1);
            Assert.False(Called("Done"));
            Assert.Null(GameObject.Find("JoyStickLayer"));

            Call("Init");
            Assert.True(Game.Until(() => Called("Done")));
            // The second Init answers at once without making a new joystick, so only one
            // ETCJoystick exists.
            Call("Init");
            Assert.True(Called("Done"));
            Assert.Single(Object.FindObjectsOfType<ETCJoystick>());
            Call("Dispose");
        }

        /// <summary>
        /// Makes a box collider at height 1 and the given depth, on the given layer.
        /// </summary>
        static GameObject Box(string name, int layer, float z)
        {
            var box = new GameObject(name) { layer = layer };
            box.transform.position = new Vector3(0, 1, z);
            box.AddComponent<BoxCollider>();
            return box;
        }

        // CastRay lists the masked hits; RayGround gives the first or nothing; without a main camera both only log.
        [Fact]
        public void RaysHitMaskedCollidersOnlyAndNeedAMainCamera()
        {
            // The mask holds only the Ground1 bit, so the BlockWall box between the other two is
            // not hit.
            int ground = LayerMask.NameToLayer("Ground1"), mask = 1 << ground;
            var boxes = new[] { Box("near", ground, 0), Box("wall", LayerMask.NameToLayer("BlockWall"), 2), Box("far", ground, 5) };
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            var camera = GameObject.Find("Main Camera");
            try
            {
                int read = Game.Mark();
                Call("CastRay", centre, mask);
                // The hits follow the first three values, near then far. Each box's face toward
                // the ray lies half a unit before its centre, at z -0.5 and 4.5, as the log shows.
                Assert.Equal(new[] { "near", "far" }, Take("RayList").Skip(3).Select(h => ((RaycastHit)h).collider.name));
                Call("RayGround", centre, mask);
                Assert.Equal("near", ((RaycastHit)Take("RayGround")[1]).collider.name);
                Assert.Equal(new[] { $"Manual.RayList\t{centre.x:0.0}\t{centre.y:0.0}\tnear (0.00, 1.00, -0.50), far (0.00, 1.00, 4.50)", "Manual.RayGround\tnear (0.00, 1.00, -0.50)" },
                    Game.LogSince(read).Where(l => l.StartsWith("Manual.Ray"))); // the game's Manual read each hit
                // Screen point (0, 0) is the corner, where no box is, so RayGround does not call
                // back.
                Call("RayGround", Vector2.zero, mask);
                Assert.False(Called("RayGround"));

                // Without the MainCamera tag, Camera.main finds no camera, and both calls only
                // log.
                camera.tag = "Untagged";
                int mark = Game.Mark();
                Call("CastRay", centre, mask);
                Call("RayGround", centre, mask);
                Assert.False(Called("RayList") || Called("RayGround"));
                Assert.Equal(2, Game.LogSince(mark).Count(l => l.Contains("None Main Camera")));
            }
            finally
            {
                // Restores the tag and destroys the boxes; the Step lets the destroys finish
                // before the next test.
                camera.tag = "MainCamera";
                foreach (var box in boxes) Object.Destroy(box);
                Engine.Step();
            }
        }
    }
}
