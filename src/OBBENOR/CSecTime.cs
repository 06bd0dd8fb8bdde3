/*
 * Keeps a time as a uint count of seconds since the Unix epoch and converts it to and from local
 * calendar values. A process-wide offset set by Init is added to the machine's UTC clock in
 * GetCurTime, so new times follow the server's seconds, and every instance shares it. The Absolute
 * getters, ToString and GetTimeModDay all go through _Local, which turns the stored seconds into
 * local time. The setters do the reverse, turning local dates into UTC seconds.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// A time in whole seconds since 1970-01-01 UTC. The current time follows the server's clock
    /// once Init has been given the server's seconds; the Absolute parts are in local time.
    /// </summary>
    public class CSecTime
    {
        /// <summary>
        /// Server seconds minus local UTC seconds at the moment Init(uint) ran, and zero otherwise;
        /// e.g. server 1000 and local 990 give 10, so a later local reading of 2000 yields 2010.
        /// </summary>
        private static long s_qwOffsetSec = 0;
        private static readonly DateTime s_oEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private uint m_dwTimeSec = 0;

        public static void Init()
        {
            s_qwOffsetSec = 0;
        }

        public static void Init(uint dwServerSec)
        {
            s_qwOffsetSec = (long)dwServerSec - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static CSecTime GetCurTime()
        {
            CSecTime oTime = new CSecTime();
            // The sum goes through SetTime(ulong). A value that does not fit a uint, including a
            // negative sum cast to ulong, is refused there, and the returned time keeps 0.
            oTime.SetTime((ulong)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + s_qwOffsetSec));
            return oTime;
        }

        public static DateTime ToDateTime(uint dwTimeSec)
        {
            return s_oEpoch.AddSeconds(dwTimeSec).ToLocalTime();
        }

        public uint GetTimeSec()
        {
            return m_dwTimeSec;
        }

        /// <summary>The time at the start of this time's local day, equal for two times of the same calendar day.</summary>
        public uint GetTimeModDay()
        {
            DateTime oDay = _Local().Date;
            // Local midnight is converted back to UTC before the epoch is subtracted, so the
            // result is a real second count and compares with GetTimeSec values.
            return (uint)(DateTime.SpecifyKind(oDay, DateTimeKind.Local).ToUniversalTime() - s_oEpoch).TotalSeconds;
        }

        public bool SetTime(uint dwTimeSec)
        {
            m_dwTimeSec = dwTimeSec;
            return true;
        }

        public bool SetTime(ulong qwTimeSec)
        {
            // A value needing more than 32 bits is refused and the stored time is left unchanged.
            if (qwTimeSec > uint.MaxValue)
            {
                return false;
            }
            m_dwTimeSec = (uint)qwTimeSec;
            return true;
        }

        /// <summary>A local date and time as the tables write it, such as "2015-06-01 00:00:00".</summary>
        public bool SetTime(string strTime)
        {
            DateTime oLocal;
            // AssumeLocal makes text without a zone count as local time, matching the Absolute
            // getters.
            if (!DateTime.TryParse(strTime, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out oLocal))
            {
                return false;
            }
            return SetTime((ulong)(oLocal.ToUniversalTime() - s_oEpoch).TotalSeconds);
        }

        public bool SetTime(int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond)
        {
            try
            {
                // A part out of range, such as month 13, throws ArgumentOutOfRangeException, which
                // is caught and turned into false.
                DateTime oLocal = new DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond, DateTimeKind.Local);
                return SetTime((ulong)(oLocal.ToUniversalTime() - s_oEpoch).TotalSeconds);
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        /// <summary>
        /// Year counts from 1900 and month from 0, as in C's struct tm. The day of the month stays
        /// 1-based.
        /// </summary>
        public uint GetAbsoluteYearFrom1900() { return (uint)(_Local().Year - 1900); }
        public uint GetAbsoluteMonth() { return (uint)(_Local().Month - 1); }
        public uint GetAbsoluteDayOfMonth() { return (uint)_Local().Day; }
        public uint GetAbsoluteHoursAfterDay() { return (uint)_Local().Hour; }
        public uint GetAbsoluteMinutesAfterHour() { return (uint)_Local().Minute; }
        public uint GetAbsoluteSecondsAfterMinute() { return (uint)_Local().Second; }

        public override string ToString()
        {
            return _Local().ToString("yyyy-MM-dd HH:mm:ss");
        }

        private DateTime _Local()
        {
            return ToDateTime(m_dwTimeSec);
        }
    }
}
