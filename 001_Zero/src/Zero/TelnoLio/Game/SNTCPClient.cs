/*
 * TCP client built on SNTcpProtocol. Connect resolves the host and port to an endpoint, Send
 * frames a LuaStringBuffer with SNPacketData, and Receive polls one packet, strips its header and
 * recycles the buffer. Connection callbacks record the latest state change under a lock on _proto.
 * CheckRecentState reads and resets that value, so connect and close events are polled instead of
 * handled inside the callbacks.
 */
using Zero.TelnoLio.Base;

namespace Zero.TelnoLio.Game
{
    public class SNTCPClient : SNBaseClient
    {
        public static int NOCHANGE_STATE = -1;
        public static int CHANGE_CONNECT_STATE = 0;
        public static int CHANGE_CLOSE_STATE = 1;

        private SNTcpProtocol _proto;

        
        private string _ipAddr = string.Empty;
        private int _port;
        private System.Net.IPEndPoint _ip;
        private Assets.Scripts.Zero.Game.Net.TCP.TCPData _connectData;

        /// <summary>
        /// Only the most recent change is kept. A connect followed by a close before the next poll
        /// reports only the close.
        /// </summary>
        private int _latestState = NOCHANGE_STATE;

        private bool _isConnecting;


        public SNTCPClient()
        {

            _proto = new SNTcpProtocol();
            _proto.onConnectedCB = OnConnectedCB;
            _proto.onClosedCB = OnClosedCB;
            _proto.connectFailCB = ConnectFailCB;
        }

        public override void Connect(Assets.Scripts.Zero.Game.Net.TCP.TCPData data)
        {
            _connectData = data;
            _ipAddr = data.IpAddr;
            _port = data.Port;
            _ip = SNTools.ResolveEndPoint(_ipAddr, _port);
            // While this flag is set, OnClosedCB ignores close events. The connect success and
            // connect failure callbacks clear it.
            _isConnecting = true;
            if (_ip != null)
            {
                _proto.Connect(_ip);
            }
            else
            {
                Logger.Error("{0}:{1} is not correct, can't connect", data.IpAddr, data.Port);
            }
        }

        public override void Send(LuaStringBuffer lsb, int proId)
        {
            SNBuffer buff = SNPacketData.GenC2SPacket(lsb.buffer, proId);
            _proto.SendPacket(buff);
        }

        public override LuaStringBuffer Receive(out int proId)
        {
            LuaStringBuffer lsb = null;
            proId = 0;
            SNBuffer rec_buffer = null;
            if (_proto.ReceivePacket(out rec_buffer))
            {
                if (rec_buffer.size > 0)
                {
                    var data = SNPacketData.ProcessS2CPacket(rec_buffer, out proId);
                    if (data != null)
                    {
                        lsb = new LuaStringBuffer(data);
                    }             
                }

                // The buffer is recycled after any successful receive, even when it is empty or no
                // body is produced.
                rec_buffer.Recycle();
            }

            return lsb;
        }

        public int CheckRecentState()
        {
            int state = NOCHANGE_STATE;
            lock (_proto)
            {
                state =_latestState;
                // Reset so each change is reported once.
                _latestState = NOCHANGE_STATE;
            }
            return state;
        }

        public override void Close()
        {
            //关闭TCP
            Logger.Info ("---SNTcpProtocol OnClosed---");
            _proto.Disconnect ();
        }

        public override void RetryConnect()
        {
            // Reuses the endpoint resolved earlier. If resolution failed before, it resolves again
            // from the last connect data.
            if (_ip != null)
            {
                _proto.RetryConnect();
            }
            else
            {
                Connect (_connectData);
            }
        }

        protected void OnConnectedCB()
        {
            Logger.Info ("---SNTcpProtocol OnConnect---");
            lock (_proto)
            {
                _latestState = CHANGE_CONNECT_STATE;
            }
            _isConnecting = false;
        }

        protected void ConnectFailCB()
        {
            Logger.Info("---SNTcpProtocol Connect Fail---");
            _isConnecting = false;
        }

        protected void OnClosedCB()
        {
            if (_isConnecting)
            {
                // A close during a connection attempt is not recorded, so a failed attempt is not
                // reported as a drop.
                return;
            }
            Logger.Info("---SNTcpProtocol OnClosedCB---");
            lock (_proto)
            {
                _latestState = CHANGE_CLOSE_STATE;
            }
        }

        public void SendDirectData(SNBuffer buff)
        {
            _proto.SendPacket(buff);
        }

        public void ClearSNBuff()
        {
            // A static call, so it acts on SNBuffer memory as a whole rather than just this
            // client's buffers.
            SNBuffer.ReleaseUnusedMemory();
        }
    }
}
