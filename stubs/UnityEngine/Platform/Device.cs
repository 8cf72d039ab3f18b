// Stand-in for the game engine (UnityEngine): device and settings classes, answered with this machine's values.
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum DeviceType { Desktop = 3 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class SystemInfo
    {
        static string s_Id;
        static string Read(string path) { try { return File.Exists(path) ? File.ReadAllText(path).Trim() : null; } catch (Exception) { return null; } }
        static string Proc(string file, string key)
        {
            try { foreach (var l in File.ReadAllLines(file)) if (l.StartsWith(key)) return l.Substring(l.IndexOf(':') + 1).Trim(); } catch (Exception) { }
            return null;
        }
        public static string deviceUniqueIdentifier => s_Id ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Read("/etc/machine-id") ?? Environment.MachineName))).ToLowerInvariant();
        public static string deviceModel => Read("/sys/devices/virtual/dmi/id/product_name") is string p && p.Length > 0 ? p : RuntimeInformation.OSArchitecture + " " + Environment.OSVersion.Platform;
        /// <summary>
        /// This stub always reports Desktop, whatever the machine; Unity reports the actual kind of
        /// device, such as Handheld on a phone.
        /// </summary>
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static int systemMemorySize
        {
            get
            {
                var m = Proc("/proc/meminfo", "MemTotal:");
                if (m != null && long.TryParse(m.Split(' ')[0], out var kb)) return (int)(kb / 1024);
                return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            }
        }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get; internal set; }
        public override string ToString() => ipAddress;
    }

    public static class Network
    {
        // This machine's first IPv4 address on an interface that is up, else the loopback address.
        public static NetworkPlayer player
        {
            get
            {
                try
                {
                    foreach (var ni in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                        foreach (var a in ni.GetIPProperties().UnicastAddresses)
                            if (a.Address.AddressFamily == AddressFamily.InterNetwork) return new NetworkPlayer { ipAddress = a.Address.ToString() };
                    }
                }
                catch (Exception) { }
                return new NetworkPlayer { ipAddress = "127.0.0.1" };
            }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Caching
    {
        // No download cache in the stand-in: cleaning always succeeds.
        public static bool CleanCache() => true;
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// The body is empty in this stub, so no meshes are combined; Unity merges the static child
        /// meshes under the root into static batches.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
