using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Zero.TelnoLio.Base
{
    /// <summary>
    /// Pooled byte buffer for the TCP link. A packet on the wire is a 2-byte body length, high byte
    /// first like the protocol id (see SNPacketData), then the body.
    /// While writing, size is the number of bytes written; while reading, size is what is left from
    /// position to the end of the data, so a partial send can advance position and send size again.
    /// Create gives a buffer with no users; MarkAsUsed adds one, Recycle drops one and returns the
    /// buffer to the pool when none are left.
    /// </summary>
    public class SNBuffer
    {
        private static readonly Stack<SNBuffer> mPool = new Stack<SNBuffer>();

        private readonly MemoryStream mStream = new MemoryStream();
        private readonly BinaryWriter mWriter;
        private readonly BinaryReader mReader;
        private int mCounter;
        private int mSize;
        private bool mWriting;
        private bool mInPool;

        private SNBuffer()
        {
            mWriter = new BinaryWriter(mStream);
            mReader = new BinaryReader(mStream);
        }

        public static SNBuffer Create()
        {
            SNBuffer b;
            lock (mPool)
            {
                b = mPool.Count != 0 ? mPool.Pop() : new SNBuffer();
                b.mInPool = false;
            }
            b.mCounter = 0;
            b.Clear();
            return b;
        }

        public void MarkAsUsed()
        {
            Interlocked.Increment(ref mCounter);
        }

        public void Recycle()
        {
            lock (mPool)
            {
                if (mInPool || Interlocked.Decrement(ref mCounter) > 0)
                    return;
                Clear();
                mInPool = true;
                mPool.Push(this);
            }
        }

        /// <summary>
        /// Empties the queue into the pool, whatever the users count.
        /// </summary>
        public static void Recycle(Queue<SNBuffer> list)
        {
            lock (mPool)
            {
                while (list.Count != 0)
                {
                    SNBuffer b = list.Dequeue();
                    if (b != null && !b.mInPool)
                    {
                        b.Clear();
                        b.mInPool = true;
                        mPool.Push(b);
                    }
                }
            }
        }

        /// <summary>
        /// Lets the pooled buffers go; buffers in use are not touched.
        /// </summary>
        public static void ReleaseUnusedMemory()
        {
            lock (mPool) mPool.Clear();
        }

        private void Clear()
        {
            mStream.SetLength(0);
            mSize = 0;
            mWriting = false;
        }

        public byte[] buffer { get { return mStream.GetBuffer(); } }

        public int position
        {
            get { return (int)mStream.Position; }
            set { mStream.Position = value; }
        }

        public int size { get { return mWriting ? (int)mStream.Position : mSize - (int)mStream.Position; } }

        /// <summary>
        /// Starts writing at the beginning, or after the data already held when append is true.
        /// </summary>
        public BinaryWriter BeginWriting(bool append)
        {
            if (!append)
                Clear();
            else if (!mWriting)
                mStream.Position = mSize;
            mWriting = true;
            return mWriter;
        }

        /// <summary>
        /// Starts reading from the beginning when the buffer was being written; otherwise reading
        /// goes on from the current position.
        /// </summary>
        public BinaryReader BeginReading()
        {
            if (mWriting)
            {
                mWriting = false;
                mSize = (int)mStream.Position;
                mStream.Position = 0;
            }
            return mReader;
        }

        public BinaryReader BeginReading(int startOffset)
        {
            if (mWriting)
            {
                mWriting = false;
                mSize = (int)mStream.Position;
            }
            mStream.Position = startOffset;
            return mReader;
        }

        /// <summary>
        /// Starts a packet: a 2-byte length placeholder that EndPacket fills in.
        /// </summary>
        public BinaryWriter BeginPacket()
        {
            BinaryWriter writer = BeginWriting(false);
            writer.Write((ushort)0);
            return writer;
        }

        /// <summary>
        /// Writes the body length into the header and leaves the whole packet ready to read (send)
        /// from its first byte.
        /// </summary>
        public void EndPacket()
        {
            if (!mWriting)
                return;
            int body = (int)mStream.Position - 2;
            if (body < 0 || body > ushort.MaxValue)
                throw new InvalidOperationException("packet body length " + body + " does not fit the 2-byte header");
            BeginReading();
            byte[] b = mStream.GetBuffer();
            b[0] = (byte)(body >> 8);
            b[1] = (byte)body;
        }

        /// <summary>
        /// The body length in the header at offset, without moving the position.
        /// </summary>
        public int PeekPacketSize(int offset)
        {
            byte[] b = mStream.GetBuffer();
            return (b[offset] << 8) | b[offset + 1];
        }

        /// <summary>
        /// The held data as hex, e.g. "00-01-02".
        /// </summary>
        public string DebugContent()
        {
            int length = mWriting ? (int)mStream.Position : mSize;
            return BitConverter.ToString(mStream.GetBuffer(), 0, length);
        }
    }
}
