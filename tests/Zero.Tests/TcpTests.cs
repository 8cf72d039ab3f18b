using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Xunit;
using Zero.TelnoLio.Base;

namespace Zero.Tests
{
    [Collection("game")]
    public class TcpTests
    {
        static bool StateBecomes(string state, double secs = 10) => Game.Until(() => (string)Game.Lua("TestTcp.State")[0] == state, secs);

        static string Echoed(int count)
        {
            object[] r = null;
            Game.Until(() => (int)(r = Game.Lua("TestTcp.Poll"))[0] >= count, 10);
            return (string)r[1];
        }

        // Job 7: Lua connects, sends packets, gets each back whole (split, batched, over the buffer, framed by SNPacketData; a short one is
        // dropped), closes, reconnects; the server closing is seen.
        [Fact]
        public void LuaClientExchangesFramedPacketsWithTheServer()
        {
            using (var server = new EchoServer())
            {
                Game.Lua("TestTcp.Open", "127.0.0.1", server.Port);
                Assert.True(StateBecomes("connect"));
                server.Cuts = new[] { 1, 4 }; // one packet over three reads, the first inside the length
                Game.Lua("TestTcp.Send", 0x0102, 10);
                Echoed(1);
                server.Batch = 3;
                server.Cuts = new[] { 305 + 25 + 1 }; // two packets and a byte of a third in one read
                Game.Lua("TestTcp.Send", 7, 300, 65535, 20, 1, 0);
                Echoed(4);
                server.Batch = 1;
                server.Cuts = new int[0];
                Game.Lua("TestTcp.Send", 0x7fff, 20000); // over the 8192-byte receive buffer
                Echoed(5);
                Game.Lua("TestTcp.Direct", 9, 50);
                Assert.Equal("258:10:true 7:300:true 65535:20:true 1:0:true 32767:20000:true 9:50:true", Echoed(6));
                int mark = Game.Mark();
                SNBuffer shortPacket = SNBuffer.Create(); // a 2-byte body, shorter than the packet header
                shortPacket.BeginPacket().Write(new byte[] { 1, 2 });
                shortPacket.EndPacket();
                Game.Lua("TestTcp.Direct", shortPacket);
                Game.Lua("TestTcp.Send", 4, 4);
                Assert.EndsWith(" 9:50:true 4:4:true", Echoed(7));
                Assert.True(Game.Logged("recevie packet not correct", mark));

                Game.Lua("TestTcp.Close");
                Assert.True(StateBecomes("close"));
                Game.Lua("TestTcp.Retry");
                Assert.True(StateBecomes("connect"));
                Game.Lua("TestTcp.Clear");
                Game.Lua("TestTcp.Send", 3, 8);
                Assert.EndsWith(" 3:8:true", Echoed(8));
                Assert.Equal(2, server.Connections);
                server.Dispose(); // the server closing is seen without sending
                Assert.True(StateBecomes("close", 3));
            }
        }

        // An unresolved host is never tried, also on retry; a refused connect reaches Lua as a close; sending then finds no socket.
        [Fact]
        public void UnresolvedHostAndRefusedPortDoNotConnect()
        {
            int mark = Game.Mark();
            Game.Lua("TestTcp.Open", "no-such-host.invalid", 7000);
            Game.Lua("TestTcp.Retry");
            Assert.Equal(2, Game.LogSince(mark).Count(l => l.Contains("no-such-host.invalid:7000 is not correct, can't connect")));
            Assert.False(Game.Until(() => (string)Game.Lua("TestTcp.State")[0] != "none", 1));

            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            mark = Game.Mark();
            Game.Lua("TestTcp.Open", "127.0.0.1", port);
            Assert.True(StateBecomes("close"));
            Assert.True(Game.Until(() => Game.Logged("[SN] RespondWithError", mark) && Game.Logged("Connect Fail", mark)));
            Assert.False(Game.Logged("SNTcpProtocol OnConnect---", mark));
            Game.Lua("TestTcp.Send", 5, 5);
            Assert.True(Game.Logged("[SN] No valid socket", mark));
        }
    }
}
