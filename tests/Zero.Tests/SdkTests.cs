using System.Linq;
using UnityEngine;
using Xunit;

namespace Zero.Tests
{
    [Collection("game")]
    public class SdkTests
    {
        // Job 4: Lua's SDK calls (and job 3's Escape) reach the SDK; its login replies come back to Lua's LoginSDKCallBack.
        [Fact]
        public void LuaCallsTheSdkAndLoginRepliesReachLua()
        {
            AndroidSdk.Calls.Clear();
            int mark = Game.Mark();
            var answers = Game.Lua("TestSdk.Run");
            Assert.Equal(AndroidSdk.Settings["getPlatformId"], answers[1]);
            Assert.Equal(AndroidSdk.Settings["getVersionCode"], answers[2]);
            Assert.False(string.IsNullOrEmpty((string)answers[0]));
            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
            foreach (var call in new[] { "login", "switchUser", "log(", "showAssistant", "closeAssistant", "exit", "onKeycodeBack" })
                Assert.Contains(AndroidSdk.Calls, c => c.StartsWith(call));
            Assert.True(Game.Until(() => Game.LogSince(mark).Count(l => l.Contains("GameInit.LoginSDKCallBack")) == 2));
            Assert.Contains(Game.LogSince(mark), l => l.Contains("GameInit.LoginSDKCallBack") && l.Contains(AndroidSdk.Settings["login"]));
        }

        // Job 4: a login reply that reaches a Main whose Lua is not started yet (a Main not yet in the scene) is dropped.
        [Fact]
        public void LoginBeforeLuaIsReadyIsDropped()
        {
            GameObject go;
            using (Engine.AssetScope()) go = new GameObject("Main not started", typeof(Assets.Scripts.Zero.Main));
            int mark = Game.Mark();
            go.SendMessage("callback_login", AndroidSdk.Settings["login"]);
            Object.DestroyImmediate(go);
            Assert.DoesNotContain(Game.LogSince(mark), l => l.Contains("GameInit.LoginSDKCallBack") || l.Contains("no receiver"));
        }
    }
}
