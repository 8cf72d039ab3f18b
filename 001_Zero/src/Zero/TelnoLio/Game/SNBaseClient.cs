/*
 * Base network client whose methods do nothing, and whose Receive reports protocol id 0 with no
 * data. SNTCPClient overrides these for TCP.
 */
namespace Zero.TelnoLio.Game
{
    public class SNBaseClient
    {
        public virtual void Connect(Assets.Scripts.Zero.Game.Net.TCP.TCPData data)
        {
        }

        public virtual void Send(LuaStringBuffer lsb, int proId)
        {
        }

        public virtual LuaStringBuffer Receive(out int proId)
        {
            proId = 0;
            return null;
        }

        public virtual void Close()
        {
        }

        public virtual void RetryConnect()
        {
        }
    }
}
