/*
 * Frames packets. An outgoing body gets a three-byte header in front: a zero mode byte, then the
 * 16-bit protocol id, high byte first. An incoming buffer has the same header read off to yield
 * the id and the body. GenUnique hands out sequence numbers.
 */
using System;
using System.IO;

namespace Zero.TelnoLio.Base
{
    public class SNPacketData
    {
        private static int uniq_ = 99;
        public static ushort GenUnique()
        {
            // The counter starts at 99, so the first call returns 100. Once 65535 has been
            // returned, it resets to 99 and the next value is 100 again.
            if (uniq_ >= ushort.MaxValue)
            {
                uniq_ = 99;
            }
            uniq_++;
            return (ushort)uniq_;
        }

        public static SNBuffer GenC2SPacket(byte[] bodyData,int proId)
        {
            var buffer = SNBuffer.Create();
            var writer = buffer.BeginPacket();


            // Only the low 16 bits of proId are kept.
            UInt16 proto = (UInt16)proId;
            byte idHigh = (byte)(proto >> 8);
            byte idLow = (byte)proto;
            byte mode = 0;

            writer.Write(mode);
            writer.Write(idHigh);
            writer.Write(idLow);
            writer.Write(bodyData);
            buffer.EndPacket();
            return buffer;
        }

        public static byte[] ProcessS2CPacket(SNBuffer s2cPacket,out int proId)
        {
            if (s2cPacket.size >= 3)
            {
                var reader = s2cPacket.BeginReading();
                // The mode byte is read to move past it and is not used.
                var mode = reader.ReadByte();
                byte idHigh = reader.ReadByte();
                byte idLow = reader.ReadByte();
                // For example, idHigh = 0x01 and idLow = 0x02 give proId 258.
                proId = (idHigh << 8) | idLow;
                return reader.ReadBytes(s2cPacket.size);
            }
            else
            {
                Logger.Error("recevie packet not correct {0}({1})", s2cPacket.DebugContent(), s2cPacket.size);
            }

            proId = 0;
            return null;
        }
    }
}
