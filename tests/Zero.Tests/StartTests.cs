using System.IO;
using System.Linq;
using Xunit;

namespace Zero.Tests
{
    public class StartTests
    {
        // Jobs 1 and 3: the Player's start-up reaches GameInit.OnAppInited through the five loading steps, with the asset
        // server unreachable; Lua's Update runs; Escape typed into the Player reaches the SDK; quitting runs GameInit.GameExit.
        [Fact]
        public void PlayerStartsTheGameAndQuits()
        {
            using (var run = new PlayerRun())
            {
                Assert.True(run.WaitFor("GameInit.OnAppInited"), string.Join("\n", run.Lines));
                var lines = run.Lines;
                int at(string text) => lines.FindIndex(l => l.Contains(text));
                var steps = new[] { "正在加载: 20", "正在加载: 40", "正在加载: 60", "正在加载: 80", "正在加载: 100", "游戏初始化", "LuaScriptMgr: Lua 5.4 runtime started", "GameInit.OnAppInited" }.Select(at).ToList();
                Assert.DoesNotContain(-1, steps);
                Assert.Equal(steps.OrderBy(i => i), steps);
                Assert.True(at("获取服务器版本文件失败") >= 0 && at("获取服务器版本文件失败") < steps[5]);
                Assert.True(run.WaitFor("GameInit.Update"));
                run.Send("Escape");
                Assert.True(run.WaitFor("AndroidSdk: onKeycodeBack"));
                Assert.Equal(0, run.Quit());
                Assert.Contains(run.Lines, l => l.Contains("GameInit.GameExit"));
            }
        }

        // A log folder that can't be made leaves the driver's lines on the console only; a shader list that doesn't load stops the start.
        [Fact]
        public void StartWithoutALogFolderOrAShaderList()
        {
            string persistent = Game.NewFolder();
            File.WriteAllText(Path.Combine(persistent, "log"), "");
            using (var run = new PlayerRun(persistent))
            {
                Assert.True(run.WaitFor("GameInit.OnAppInited"), string.Join("\n", run.Lines));
                Assert.Contains(run.Lines, l => l.Contains("获取本地版本文件成功"));
                run.Quit();
            }
            persistent = Game.NewFolder();
            Directory.CreateDirectory(Path.Combine(persistent, "Zero/Shader"));
            File.WriteAllText(Path.Combine(persistent, "Zero/Shader/ShaderList.assetbundle"), "not a bundle");
            using (var run = new PlayerRun(persistent))
            {
                Assert.True(run.WaitFor("加载shader失败"), string.Join("\n", run.Lines));
                Assert.DoesNotContain(run.Lines, l => l.Contains("加载shader成功"));
                run.Quit();
            }
        }
    }
}
