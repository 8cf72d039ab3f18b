using System;
using System.Net;
using System.Net.Sockets;

namespace Zero.TelnoLio.Base
{
    public static class SNTools
    {
        /// <summary>
        /// An IPv4 end point for a literal address or a host name (the first IPv4 address found),
        /// or null when the host does not resolve or the port is out of range.
        /// </summary>
        public static IPEndPoint ResolveEndPoint(string host, int port)
        {
            if (string.IsNullOrEmpty(host) || port < IPEndPoint.MinPort || port > IPEndPoint.MaxPort)
                return null;
            IPAddress ip;
            if (IPAddress.TryParse(host, out ip))
                return ip.AddressFamily == AddressFamily.InterNetwork ? new IPEndPoint(ip, port) : null;
            try
            {
                foreach (IPAddress a in Dns.GetHostAddresses(host))
                {
                    if (a.AddressFamily == AddressFamily.InterNetwork)
                        return new IPEndPoint(a, port);
                }
            }
            catch (Exception e)
            {
                Logger.Warning("[SN] ResolveEndPoint {0}: {1}", host, e.Message);
            }
            return null;
        }
    }
}
