/*
 * Pairs a received buffer with the IP endpoint it belongs to.
 */
using System.Net;

namespace Zero.TelnoLio.Base
{
    public struct Datagram
    {
        public SNBuffer buffer;
        public IPEndPoint ip;
    }
}
