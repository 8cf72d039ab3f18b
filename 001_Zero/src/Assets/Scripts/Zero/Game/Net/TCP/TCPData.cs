/*
 * Holds the host string and port that SNTCPClient.Connect resolves into an endpoint.
 */
namespace Assets.Scripts.Zero.Game.Net.TCP
{
    public class TCPData
    {
        public string IpAddr;
        public int Port;
    }
}
