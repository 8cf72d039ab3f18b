/*
 * Declares ReaderInfo, holding chunk text and a finished flag, and a reader delegate returning
 * text.
 */
using System;

using KopiLua;

namespace LuaInterface
{
    public struct ReaderInfo
    {
        public string chunkData;
        public bool finished;
    }

    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);
}
