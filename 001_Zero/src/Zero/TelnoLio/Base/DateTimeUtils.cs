/*
 * Converts uint Unix-second stamps into DateTime values shifted by a fixed hour offset, formats
 * them, and reads the current stamp from the system clock. The timeZone offset is applied only
 * through ToLocalTime, not by UnixTimeStamp.
 */
using System;

namespace Zero.TelnoLio.Base
{
	/// <summary>
	/// 时间转换
	/// </summary>
    public   class DateTimeUtils
	{
        //时区设置.默认为8
        public static uint timeZone = 8;

        //服务器时间对象
        public static DateTime GetDateTime(uint timeStamp)
        {
            DateTime dt = ToLocalTime(new DateTime(1970, 1, 1));

            // Appending seven zeros multiplies seconds by 10,000,000, the tick count per second;
            // stamp 60 becomes 600000000 ticks, one minute.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);

            return dt.Add(toNow);
        }

        //转化为时区时间
        private static DateTime ToLocalTime(DateTime dt)
        {
            return dt.AddHours(timeZone);
        }

        //获得当前的服务器时区时间戳
        public static uint UnixTimeStamp
        {
            get
            {
                DateTime dt = new DateTime(1970, 1, 1);
                // The epoch is shifted by the machine's own time zone rule rather than by
                // timeZone, so the result follows the local clock settings.
                return (uint)(DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(dt)).TotalSeconds;
            }
        }


        //获取时间，格式根据服务器
        //cformat:{0:yyyy-MM-dd_hh:mm:ss}
        public static string GetServerFormatTime(uint timeStamp, string formatStr)
        {
            // Wraps the caller's pattern into a composite item; "yyyy-MM-dd" becomes
            // "{0:yyyy-MM-dd}".
            formatStr = string.Format("{{0:{0}}}", formatStr);
            return string.Format(formatStr, GetDateTime(timeStamp));
        }

        //星期几
        public static int GetServerDayOfWeek(uint timeStamp)
        {
            // The "d" format writes the enum as its number, so Sunday gives 0 and Saturday gives
            // 6.
            return System.Convert.ToInt32(GetDateTime(timeStamp).DayOfWeek.ToString("d"));  
        }

        // 获取自己客户端的时间,用于逻辑
        public static int GetLocalTimeMill()
        {
            // This is only the millisecond part (0 to 999) of the current second, not an elapsed
            // count.
            return DateTime.Now.Millisecond;
        }

	}
}
