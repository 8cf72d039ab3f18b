/*
 * Conversion helpers for Lua scripts. LuaUInt64 holds an unsigned 64-bit value as two 32-bit
 * halves, and Convert2UInt64 joins them back. ToolForLua offers casts, numeric conversions,
 * component lookup by type name, exception raising and timestamp-to-date formatting.
 */
using UnityEngine;
using System;
using Zero.TelnoLio.Game;
using Zero.TelnoLio.Base;

namespace Zero.TelnoLio.Lua
{


    public class LuaUInt64
    {
        public LuaUInt64(UInt64 value)
        {
            highValue = (uint)(value >> 32);
            // Subtracting the high 32 bits leaves the low 32; e.g. 0x0000000500000007 gives high 5
            // and low 7.
            lowValue = (uint)(value - (value & 0xFFFFFFFF00000000));
        }

        public LuaUInt64(String value)
        {
            // Convert.ToUInt64 throws on non-numeric, negative or too-large text; a null string
            // gives 0.
            UInt64 valueInt = Convert.ToUInt64(value);
            highValue = (uint)(valueInt >> 32);
            lowValue = (uint)(valueInt - (valueInt & 0xFFFFFFFF00000000));
        }

        public LuaUInt64(UInt32 highV, UInt32 lowV)
        {
            highValue = highV;
            lowValue = lowV;
        }
        public uint highValue
        {
            set;
            get;
        }
        public uint lowValue
        {
            set;
            get;
        }

        /// <summary>
        /// Inverse of the constructors: high 5 and low 7 give 5 * 2^32 + 7 = 21474836487.
        /// </summary>
        public static UInt64 Convert2UInt64(LuaUInt64 value)
        {
            UInt64 highUI = value.highValue;
            highUI <<= 32;
            UInt64 lowUI = value.lowValue;
            return (highUI + lowUI);
        }
    }

    public class ToolForLua
    {
        public static GameObject ToGameObject(object obj)
        {
            return (GameObject)obj;
        }
        public static int ToInt(object obj)
        {
            // An unboxing cast: only a boxed int succeeds, and other boxed types such as double
            // throw InvalidCastException.
            return (int)obj;
        }

        public static uint ToUInt(object obj)
        {
            // Convert accepts any convertible numeric or string value, unlike the cast in ToInt.
            return Convert.ToUInt32(obj);
        }

        public static byte ToByte(object obj)
        {
            // Throws OverflowException for values outside 0 to 255.
            return Convert.ToByte(obj);
        }

        public static Component[] GetComponentsInParent(string componentTypeName, GameObject go, bool includeInactive)
        {
            // Type.GetType needs a name it can resolve from this assembly or the core library, or
            // else an assembly-qualified name.
            return go.GetComponentsInParent(System.Type.GetType(componentTypeName), includeInactive);
        }

        public static Component[] GetComponentsInChildren(string componentTypeName, GameObject go, bool includeInactive)
        {
            return go.GetComponentsInChildren(System.Type.GetType(componentTypeName), includeInactive);
        }

        public static void ThrowException(string message)
        {
            throw (new Exception(message));
        }

        static public string StampToDataTime(double timeStamp)
        {
            // Unix seconds are added to the UTC epoch expressed in local time, so the printed day
            // is the local date; month and day are not zero-padded.
            System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            System.TimeSpan toNow = new System.TimeSpan((long)(timeStamp * TimeSpan.TicksPerSecond));   //10,000 ticks为1毫秒
            System.DateTime targetDt = startTime.Add(toNow);
            return string.Format("{0}-{1}-{2}", targetDt.Date.Year,targetDt.Date.Month,targetDt.Date.Day);

        }
    }
}
