using System;

namespace OBBENOR
{
    /// <summary>
    /// A time in whole seconds since 1970-01-01 UTC. The current time follows the server's clock
    /// once Init has been given the server's seconds; the Absolute parts are in local time.
    /// </summary>
    public class CSecTime
    {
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

        /// <summary>The time of the local midnight that starts this time's day, in seconds, so two
        /// times of the same calendar day give the same value and days differ by 86400.</summary>
        public uint GetTimeModDay()
        {
            return (uint)(new DateTimeOffset(_Local().Date).ToUnixTimeSeconds());
        }

        public bool SetTime(uint dwTimeSec)
        {
            m_dwTimeSec = dwTimeSec;
            return true;
        }

        public bool SetTime(ulong qwTimeSec)
        {
            if (qwTimeSec > uint.MaxValue)
            {
                return false;
            }
            m_dwTimeSec = (uint)qwTimeSec;
            return true;
        }

        public bool SetTime(int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond)
        {
            try
            {
                DateTime oLocal = new DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond, DateTimeKind.Local);
                return SetTime((ulong)(oLocal.ToUniversalTime() - s_oEpoch).TotalSeconds);
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        /// <summary>Local time written as ToString writes it, "yyyy-MM-dd HH:mm:ss"; false when the
        /// text is not such a time.</summary>
        public bool SetTime(string strTime)
        {
            DateTime oLocal;
            if (!DateTime.TryParseExact(strTime.Trim(), "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AssumeLocal, out oLocal))
            {
                return false;
            }
            return SetTime(oLocal.Year, oLocal.Month, oLocal.Day, oLocal.Hour, oLocal.Minute, oLocal.Second);
        }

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
