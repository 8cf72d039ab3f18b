/*
 * Drives the game's Lua bridge from xUnit. Each test passes values to a function in the Lua table
 * TestBridge through Game.Lua, then checks the returned array by position against C# objects, the
 * game's log or the exceptions raised. The first test reads the bridge's own sources from disk to
 * learn which classes Lua must reach, so it follows changes to LuaBinder.cs. Objects made for a
 * test are disposed by that test, since all tests share one running game.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Assets.Scripts.Zero.Game.Net.TCP;
using Assets.Scripts.Zero.Game.Role;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Zero.Tests
{
    /// <summary>
    /// Tests in the "game" collection share the one running game and its state, so xUnit runs them
    /// one after another rather than in parallel.
    /// </summary>
    [Collection("game")]
    public class BridgeTests
    {
        /// <summary>
        /// CallerFilePath fills here with this source file's path at compile time, so the result
        /// does not depend on the working directory. From tests/Zero.Tests the two steps up reach
        /// the folder that holds 001_Zero/src. Callers must leave the argument out.
        /// </summary>
        static string Src([CallerFilePath] string here = "") { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "../../001_Zero/src")); }

        // Job 6: every wrap LuaBinder registers is reached from Lua by its full name (GetClassType, or IntToEnum).
        [Fact]
        public void LuaReachesEveryWrappedClass()
        {
            // Each match of Name.Register(L) in LuaBinder.cs yields one wrap class name, in the
            // order the binder registers them.
            var wraps = Regex.Matches(File.ReadAllText(Path.Combine(Src(), "LuaBinder.cs")), @"(\w+)\.Register\(L\)").Select(m => m.Groups[1].Value).ToList();
            // Duplicates count once, and adding or removing a wrap means changing this count.
            Assert.Equal(30, wraps.Distinct().Count());
            var sources = Directory.GetFiles(Src(), "*.cs").Select(File.ReadAllText).ToList();
            // For each wrap, Single requires exactly one source file that declares the class and
            // throws on none or several. The first RegisterLib string in that file is the full
            // name Lua uses.
            var names = wraps.Select(w => Regex.Match(sources.Single(s => Regex.IsMatch(s, @"class " + w + @"\b")), @"RegisterLib\(L, ""([^""]+)""").Groups[1].Value).ToArray();
            // The cast keeps the string array as one argument, so Lua receives the whole array
            // rather than one argument per name.
            var got = ((LuaTable)Game.Lua("TestBridge.Classes", (object)names)[0]).ToArray<object>();
            // Lua gives a Type for a class and an enum value for an enum, so both become a Type
            // here. The names must come back in the same order.
            Assert.Equal(names, got.Select(o => (o as Type ?? o.GetType()).FullName));
        }

        // New, ':' methods, field get/set, base members, enums, identity both ways, a destroyed object as nil.
        [Fact]
        public void ObjectsFieldsBaseMembersEnumsAndIdentity()
        {
            // The static time zone is read before the Lua run and must be unchanged after it.
            uint zone = Zero.TelnoLio.Base.DateTimeUtils.timeZone;
            var r = Game.Lua("TestBridge.Objects", 4242);
            var model = Assert.IsType<RoleModel>(r[0]);
            Assert.Equal(4242, r[1]);
            Assert.Equal("bridge", r[2]);
            Assert.Equal("bridge", model.gameObject.name);
            Assert.Same(model.gameObject, r[3]);
            Assert.Same(model.gameObject.transform, r[4]);
            Assert.Equal(RenderType.RoleRender, r[5]);
            Assert.Equal(1, r[6]);
            Assert.Equal(zone, Zero.TelnoLio.Base.DateTimeUtils.timeZone);
            var data = Assert.IsType<TCPData>(r[7]);
            Assert.Equal(("127.0.0.1", 8080), (data.IpAddr, data.Port));
            Assert.Equal(8080, r[8]);
            Assert.Null(r[9]);
            // Dispose hands back the model's GameObject. The Step lets the engine finish the
            // destroy before TestBridge.Gone runs its two checks on the disposed model.
            Assert.Same(model.gameObject, Game.Lua("TestBridge.Dispose", model)[0]);
            Engine.Step();
            Assert.Equal(new object[] { true, true }, Game.Lua("TestBridge.Gone", model));
        }

        // Wrong arguments, a missing self, read-only and mistyped fields, a C# exception: Lua errors pcall catches.
        [Fact]
        public void WrongCallsRaiseCatchableLuaErrors()
        {
            var model = new RoleModel(4243);
            // The finally disposes the model even when an assertion fails, so it does not stay in
            // the shared game.
            try
            {
                var e = Game.Lua("TestBridge.Errors", model).Select(o => o.ToString()).ToArray();
                Assert.Contains("invalid arguments to method: Assets.Scripts.Zero.Game.Net.TCP.TCPData.New", e[0]);
                Assert.Contains("takes '1' arguments", e[1]);
                Assert.Contains("bad argument #2 to 'Assets.Scripts.Zero.Game.Role.RoleModel.SetTexture' (number expected, got string)", e[2]);
                Assert.Contains("bad self", e[3]);
                Assert.Contains("bad argument #3", e[4]);
                Assert.Contains("cannot set UID", e[5]);
                Assert.Contains("cannot set UnixTimeStamp", e[6]);
                Assert.Contains("thrown in C#", e[7]);
                // The last result is a boolean, which ToString writes as True.
                Assert.Equal("True", e[8]);
            }
            finally { model.Dispose(); }
        }

        // Objects without a wrap: fields, the indexer, a Lua function as a delegate, errors; import_type: statics, overloads by
        // Lua type (a fraction or a value out of range skips integer types), a missing type as nil.
        [Fact]
        public void ObjectsWithoutAWrapAndImportedTypesByReflection()
        {
            var list = new System.Collections.Generic.List<int> { 1, 2, 3, 4 };
            var dict = new System.Collections.Generic.Dictionary<string, int> { ["a"] = 7 };
            var gesture = new Gesture();
            var r = Game.Lua("TestBridge.Reflect", list, dict, gesture);
            // Assert.Equal on object arrays compares the boxed values, so 4.0 as a double and 8 as
            // an int check the type that came back, not just the number.
            Assert.Equal(new object[] { 4.0, 8, 2, 2, 2, 2, true, false, true, 2.5, false, null }, r.Take(12));
            // Lua wrote back through reflection: the gesture's position, the list (now two items)
            // and a new dictionary key.
            Assert.Equal((new Vector2(3, 4), "1 2", 8), (gesture.position, string.Join(" ", list), dict["b"]));
            Assert.True(LuaStatic.printStandardOut);
            Assert.Contains("cannot set nosuch on Gesture", (string)r[12]);
            // Results 13, 15 and 16 are failed overload picks on List<int>, whose full type name
            // starts with the text matched here.
            Assert.All(new[] { r[13], r[15], r[16] }, e => Assert.Contains("no overload of 'System.Collections.Generic.List`1[[System.Int32", (string)e));
            Assert.Contains("KeyNotFoundException", (string)r[14]);
        }

        // C# calls Lua and Lua callbacks run from C#; Lua errors reach C# as LuaScriptException; a missing function gives null.
        [Fact]
        public void CallsBetweenCSharpAndLua()
        {
            var r = Game.Lua("TestBridge.Callbacks");
            int mark = Game.Mark();
            Assert.IsType<ModelData>(r[0]).ModelCallBack(77);
            Assert.True(Game.Logged("TestBridge.ModelCallBack\t77", mark));
            // The function returns the sum, the concatenation and a table of its two arguments, so
            // 2 and "3" give 5, "23" and {2, 3}.
            var sum = ((LuaFunction)r[1]).Call(2, "3");
            Assert.Equal(new object[] { 5, "23" }, sum.Take(2));
            Assert.Equal(new[] { 2, 3 }, ((LuaTable)sum[2]).ToArray<int>());
            Assert.Contains("raised in Lua", Assert.Throws<LuaScriptException>(() => ((LuaFunction)r[2]).Call()).Message);
            // A missing global function gives null from CallLuaFunction and a log line, not an
            // exception.
            Assert.Null(LuaScriptMgr.Instance.CallLuaFunction("TestBridge.NoSuchFunction"));
            Assert.True(Game.Logged("TestBridge.NoSuchFunction not found", mark));
            // With two numbers the concatenation still gives "23", because Lua turns numbers into
            // strings for "..".
            Assert.Equal(new object[] { 5, "23" }, ((LuaFunction)r[1]).Call(2, 3).Take(2));
        }
    }
}
