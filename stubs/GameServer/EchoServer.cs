// Stand-in for the game server: on 127.0.0.1 it sends back each packet it receives, framed the same way
// (2-byte body length, high byte first, then the body).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public sealed class EchoServer : IDisposable
    {
        readonly TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();
        /// <summary>Echoes are held until this many packets are in, then go out in one write.</summary>
        public volatile int Batch = 1;
        /// <summary>Lengths of the first parts of each write, each sent with a pause after it (the rest goes last).</summary>
        public volatile int[] Cuts = new int[0];
        public int Connections;

        public EchoServer(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get; }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    c.NoDelay = true;
                    lock (clients) clients.Add(c);
                    Interlocked.Increment(ref Connections);
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { } // stopped
        }

        void Serve(TcpClient c)
        {
            var held = new MemoryStream();
            int count = 0;
            try
            {
                NetworkStream s = c.GetStream();
                var head = new byte[2];
                while (Fill(s, head))
                {
                    var body = new byte[(head[0] << 8) | head[1]];
                    if (!Fill(s, body)) break;
                    held.Write(head, 0, 2);
                    held.Write(body, 0, body.Length);
                    if (++count < Batch) continue;
                    Write(s, held.ToArray());
                    held.SetLength(0);
                    count = 0;
                }
            }
            catch (Exception) { } // the client left or the server stopped
            c.Close();
        }

        static bool Fill(Stream s, byte[] b)
        {
            for (int at = 0, n; at < b.Length; at += n)
                if ((n = s.Read(b, at, b.Length - at)) == 0) return false;
            return true;
        }

        void Write(Stream s, byte[] data)
        {
            int at = 0;
            foreach (int cut in Cuts)
            {
                int n = Math.Min(cut, data.Length - at);
                s.Write(data, at, n);
                at += n;
                Thread.Sleep(50);
            }
            s.Write(data, at, data.Length - at);
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients) foreach (TcpClient c in clients) c.Close();
        }

        /// <summary>GameServer [port]: serves until stdin ends or says quit.</summary>
        public static void Main(string[] args)
        {
            using (var server = new EchoServer(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                Console.WriteLine("listening on 127.0.0.1:" + server.Port);
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit") { }
            }
        }
    }
}
