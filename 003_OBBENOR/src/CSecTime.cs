/*
 * Keeps time as a uint count of seconds since the Unix epoch and converts it to and from
 * wall-clock DateTime values in a fixed zone set by m_nUtcOffsetSecond. One of the static Init
 * overloads must run first. Init sets the epoch shifted by that offset, which every conversion
 * uses. It also sets a base second count paired with a TickCount64 reading, from which GetCurTime
 * derives the present without reading the wall clock again. Each instance holds one second count
 * and derives calendar fields, day and week starts, and ISO week codes of the form
 * year*1000+week*10+weekday from it; some converters also overwrite that count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBBENOR
{
    /// <summary>
    /// <para>该类的所有静态方法都不应用于游戏服，而是用于管理服或者账号服或者DBSvr等。</para>
    /// <para>所有时间都加上了时区偏移。m_nUtcOffsetSecond就是所要的时区偏移。</para>
    /// </summary>
    public class CSecTime
    {
        /// <summary>
        /// Zone offset in seconds, where the default 28800 is eight hours. The shifted epoch and
        /// GetTimeModDay2 both read it, and Init(uint,int) overwrites it.
        /// </summary>
        static public int m_nUtcOffsetSecond = 28800;
        /// <summary>
        /// 1970-01-01 plus the offset. Subtracting it from a zone wall-clock DateTime gives Unix
        /// seconds, and adding seconds to it gives zone wall-clock time. It stays at
        /// default(DateTime) until an Init runs.
        /// </summary>
        static public DateTime m_oStartDataTime;
        static public uint m_dwStartTime;
        public static uint StartTime { get { return m_dwStartTime; } }
        /// <summary>
        /// TickCount64 in milliseconds, read at Init and paired with m_dwStartTime so GetCurTime
        /// can add the elapsed whole seconds.
        /// </summary>
        static private ulong m_qwStartTickCount;

        /// <summary>
        /// Wraps the seconds in a temporary instance so the instance conversion can be reused.
        /// </summary>
        public static DateTime ToDateTime(uint dwSecTime)
        {
            CSecTime xTime = new CSecTime();
            xTime.SetTime(dwSecTime);
            return xTime.ToDateTime();
        }

        /// <summary>
        /// 在管理服中被调用的。使用默认的偏移，所以就初始化了了m_oStartDataTime。
        /// </summary>
        public static void Init()
        {
            m_oStartDataTime = new DateTime(1970, 1, 1); //有点缺陷，没有任何时区，以UTC+8为标准时间
            m_oStartDataTime = m_oStartDataTime.AddSeconds(m_nUtcOffsetSecond);

            //通过utc减去m_oStartDataTime得到一个绝对的秒数，绝对的秒数应该用在与时区无关的场合，所以使用utc
            DateTime datetime = DateTime.Now; //UTC+8
            // Converting to UTC, adding the offset and subtracting the shifted epoch cancels the
            // offset, so m_dwStartTime is plain Unix seconds; one day and ten seconds after the
            // epoch it would be 86410.
            datetime = System.TimeZone.CurrentTimeZone.ToUniversalTime(datetime);
            datetime = datetime.AddSeconds(m_nUtcOffsetSecond);
            m_dwStartTime = (uint)(datetime - m_oStartDataTime).TotalSeconds;

            m_qwStartTickCount = (ulong)Environment.TickCount64; //没有任何时区关系。一个微不足道的代表着系统启动时间的时间戳，单位毫秒
        }

        /// <summary>
        /// 被其他服务器调用的。初始化除了标准时间外的另两个时间时间戳。dwStartTime代表管理服或者账号服或者DBSvr的标准时间（因为总是UTC0才更大）
        /// </summary>
        public static void Init(UInt32 dwStartTime, Int32 nZoneSeconds)
        {
            m_nUtcOffsetSecond = nZoneSeconds;//用管理服传过来的时区偏移设为当前系统的时区偏移

            //让m_oStartDataTime偏移时区偏移nZoneSeconds
            m_oStartDataTime = new DateTime(1970, 1, 1);
            m_oStartDataTime = m_oStartDataTime.AddSeconds(m_nUtcOffsetSecond);


            //初始化启动时间，此启动时间是管理服或者账号服或者DBSvr的启动时间(总是UTC+0才更大)
            m_dwStartTime = dwStartTime;
            // The tick base is this process's own reading, so GetCurTime returns dwStartTime plus
            // the seconds elapsed since this call, not since the other server started.
            m_qwStartTickCount = (ulong)Environment.TickCount64;
        }

        /// <summary>
        /// 获取从启动到现在的时间
        /// </summary>
        public static CSecTime GetCurTime()
        {
            // If the ticks have not moved past the base, nothing is added; otherwise milliseconds
            // are truncated to whole seconds, so 2999 ms adds 2.
            uint adnTime = 0;
            ulong tempDiff = (ulong)Environment.TickCount64;
            if (tempDiff > m_qwStartTickCount)
                adnTime = (uint)((tempDiff - m_qwStartTickCount) / 1000);

            CSecTime satTime = new CSecTime();
            satTime.SetTime(m_dwStartTime + adnTime);

            return satTime;
        }

        private uint m_dwTimeSec; //总是经过时区计算的值。数据库里的也是。

        public CSecTime()
        {
            m_dwTimeSec = 0;
        }

        /// <summary>
        /// 与ToString区分开
        /// </summary>
        public DateTime ToDateTime()
        {
            // The result is the zone's wall-clock time with DateTimeKind.Unspecified.
            DateTime date = m_oStartDataTime.AddSeconds(m_dwTimeSec);
            return date;
        }

        public UInt32 GetAbsoluteYearFrom1900() //不应该被服务器逻辑调用
        {
            // Each GetAbsolute getter rebuilds the zone wall-clock DateTime the same way
            // ToDateTime does and reads one field from it.
            DateTime date = new DateTime(m_oStartDataTime.Ticks);
            date = date.AddSeconds(m_dwTimeSec);
            return (UInt32)(date.Year - 1900);
        }

        public UInt32 GetAbsoluteMonth() //不应该被服务器逻辑调用;范围0~11
        {
            DateTime date = new DateTime(m_oStartDataTime.Ticks);
            date = date.AddSeconds(m_dwTimeSec);
            return (UInt32)(date.Month - 1);
        }

        public UInt32 GetAbsoluteDayOfMonth() //不应该被服务器逻辑调用;范围1~31
        {
            DateTime date = new DateTime(m_oStartDataTime.Ticks);
            date = date.AddSeconds(m_dwTimeSec);
            return (UInt32)date.Day;
        }

        public UInt32 GetAbsoluteDayOfWeek() //不应该被服务器逻辑调用;范围0~6。0为周日
        {
            DateTime date = new DateTime(m_oStartDataTime.Ticks);
            date = date.AddSeconds(m_dwTimeSec);
            return (UInt32)date.DayOfWeek;
        }

        public UInt32 GetAbsoluteDayOfYear() //不应该被服务器逻辑调用;范围0~365
        {
            DateTime date = new DateTime(m_oStartDataTime.Ticks);
            date = date.AddSeconds(m_dwTimeSec);
            return (UInt32)(date.DayOfYear - 1);
        }

        public UInt32 GetAbsoluteHoursAfterDay() //不应该被服务器逻辑调用;范围0~23。24整点为0
        {
            DateTime date = new DateTime(m_oStartDataTime.Ticks);
            date = date.AddSeconds(m_dwTimeSec);
            return (UInt32)date.Hour;
        }

        public UInt32 GetAbsoluteMinutesAfterHour() //不应该被服务器逻辑调用;范围0~59。00分为0
        {
            DateTime date = new DateTime(m_oStartDataTime.Ticks);
            date = date.AddSeconds(m_dwTimeSec);
            return (UInt32)date.Minute;
        }

        public UInt32 GetAbsoluteSecondsAfterMinute() //不应该被服务器逻辑调用;范围0~59。00秒为0
        {
            DateTime date = new DateTime(m_oStartDataTime.Ticks);
            date = date.AddSeconds(m_dwTimeSec);
            return (UInt32)date.Second;
        }

        public UInt32 GetTimeSec()
        {
            return m_dwTimeSec;
        }
        public UInt32 GetTimeModDay()
        {
            CSecTime a = new CSecTime();
            // Builds 00:00:00 of the same zone date and returns its seconds, so any moment maps to
            // the start of its local day.
            a.SetTime((int)GetAbsoluteYearFrom1900() + 1900, (int)GetAbsoluteMonth() + 1, (int)GetAbsoluteDayOfMonth(), 0, 0, 0);
            return a.GetTimeSec();
        }

        public UInt32 GetTimeModDay2()
        {
            // Normalizes the offset into 0..86400 by whole days, e.g. -18000 becomes 68400.
            int offset = m_nUtcOffsetSecond;
            while (offset < 0) offset = 24 * 60 * 60 + offset;
            while (offset > 24 * 60 * 60) offset = offset - 24 * 60 * 60;

            // otherTime is the seconds since the last UTC midnight. With offset 28800, the zone
            // day starts at UTC second 57600 (86400-28800) of the UTC day.
            UInt32 otherTime = m_dwTimeSec % (24 * 60 * 60);
            // Example: 864000+3600 gives otherTime 3600, which is below 57600, so the zone day
            // began 28800 s before that UTC midnight and 835200 is returned. An otherTime of 60000
            // would instead return that UTC midnight plus 57600.
            if (otherTime >= (24 * 60 * 60 - offset))
            {
                return m_dwTimeSec - otherTime + (UInt32)(24 * 60 * 60 - offset);
            }
            return m_dwTimeSec - otherTime - (UInt32)(offset);
        }
        public UInt32 GetTimeModWeek()
        {
            /*
             * 周日davod=0;周一davod=1;周...davod=...
             * 
             * 周日开始为起点的总秒数-(davod-1)*24*60*60=周一为起点的总秒数
             */
            UInt32 rtnValue = GetTimeModDay();
            // Sunday is remapped from 0 to 7 so weeks start on Monday: Wednesday (3) steps back
            // two days from its midnight, and Sunday steps back six.
            UInt32 davod = this.GetAbsoluteDayOfWeek();
            if (davod == 0) davod = 7;
            rtnValue -= (davod - 1) * 24 * 60 * 60;
            return rtnValue;
        }

        public bool SetTime(int nYear, int nMon, int nDay, int nHour = 0, int nMin = 0, int nSec = 0)
        {
            // The parts are read as zone wall-clock time. Invalid parts make the DateTime
            // constructor throw instead of returning false, so the method returns true whenever it
            // returns.
            DateTime saveTime = new DateTime(nYear, nMon, nDay, nHour, nMin, nSec);
            m_dwTimeSec = (UInt32)(saveTime - m_oStartDataTime).TotalSeconds;
            return true;
        }
        public void SetTime(UInt32 dwTimeSec) //直接设置已经计算好的，普通时区系统宜用带str的方法
        {
            m_dwTimeSec = dwTimeSec;
        }
        public void SetTimeByUINT(UInt32 dwTimeSec) //直接设置已经计算好的，普通时区系统宜用带str的方法
        {
            m_dwTimeSec = dwTimeSec;
        }

        public bool SetTime(string strTime) //字符串至少需要年月日三个有效值
        {
            List<string> vec = new List<string>();
            // vec receives the ':'-separated parts of strTime, read in the order year, month, day,
            // hour, minute, second.
            StringUtility.ToArray(strTime, ':', vec);

            // Fewer than three parts, or any part int.Parse rejects, returns false and leaves the
            // stored seconds unchanged. Absent hour, minute and second default to 0.
            if (vec.Count < 3) return false;

            int year = 0;
            int month = 0;
            int day = 0;
            int hour = 0;
            int min = 0;
            int sec = 0;
            try
            {
                year = int.Parse(vec[0]);
            }
            catch (Exception e)
            {
                return false;
            }

            try
            {
                month = int.Parse(vec[1]);
            }
            catch (Exception e)
            {
                return false;
            }

            try
            {
                day = int.Parse(vec[2]);
            }
            catch (Exception e)
            {
                return false;
            }

            if (vec.Count > 3)
            {
                try
                {
                    hour = int.Parse(vec[3]);
                }
                catch (Exception e)
                {
                    return false;
                }
            }

            if (vec.Count > 4)
            {
                try
                {
                    min = int.Parse(vec[4]);
                }
                catch (Exception e)
                {
                    return false;
                }
            }

            if (vec.Count > 5)
            {
                try
                {
                    sec = int.Parse(vec[5]);
                }
                catch (Exception e)
                {
                    return false;
                }
            }

            // The parsed numbers are range-checked only by the DateTime constructor inside
            // SetTime.
            return SetTime(year, month, day, hour, min, sec);
        }

        public static bool operator <(CSecTime lhs, CSecTime rhs)
        {
            // Compares only the stored seconds.
            return lhs.m_dwTimeSec < rhs.m_dwTimeSec;
        }
        public static bool operator >(CSecTime lhs, CSecTime rhs)
        {
            return lhs.m_dwTimeSec > rhs.m_dwTimeSec;
        }



        public UInt32 GetAbsoluteWeekOfYear() //0~53
        {
            DateTime datetime = ToDateTime();
            return GetAbsoluteWeekOfYear(datetime);
        }
        public UInt32 GetISOWeekDate() //获取date为一年中的第几周的ISO周日为基准的西方星期格式
        {
            DateTime datetime = ToDateTime();

            // diff is the weekday numbered Monday=1 to Sunday=7 and becomes the last digit of the
            // result.
            int diff = (int)datetime.DayOfWeek;

            if (diff == 0)
            {
                diff = 7;
            }
            UInt32 week = GetAbsoluteWeekOfYear(datetime);
            // Week 0 means the date lies in the last ISO week of the previous year. The date is
            // moved to December 31 of that year and its week recomputed, so the result carries the
            // previous year.
            if (0 == week)
            {
                datetime = datetime.AddYears(-1);
                datetime = datetime.AddMonths(12 - datetime.Month);
                datetime = datetime.AddDays(31 - datetime.Day);
                week = GetAbsoluteWeekOfYear(datetime);
            }
            else if (53 == week)
            {
                // Week 53 may really be week 1 of the next year, so the date is moved to January 1
                // of that year. If that day is in week 1, the result uses week 1 and the next
                // year; otherwise the year is moved back and the week stays 53.
                datetime = datetime.AddYears(1);
                datetime = datetime.AddMonths(1 - datetime.Month);
                datetime = datetime.AddDays(1 - datetime.Day);

                UInt32 newWeek = GetAbsoluteWeekOfYear(datetime);
                if (1 == newWeek)
                {
                    week = 1;
                }
                else
                {
                    datetime = datetime.AddYears(-1);
                }
            }

            // Example: Wednesday of week 7 in year Y encodes as Y*1000+73.
            return (UInt32)(datetime.Year * 1000 + week * 10 + diff);
        }

        //不应该被调用，这样来的时间多出几个小时
        public UInt32 FromISOWeekDate(UInt32 weekDate)
        {
            int value = (int)weekDate;
            // Non-positive codes return 0 without touching this instance.
            if (value <= 0)
            {
                return 0;
            }

            // Splits the code back into its year, week and weekday digits, so Y*1000+73 gives week
            // 7 and diff 3.
            int year = value / 1000;
            int week = value / 10 % 100;
            int diff = value % 10;

            // January 4 is always in ISO week 1, and n becomes its Monday=1..Sunday=7 weekday plus
            // 3. That makes week*7+diff-n the 1-based day of year: if January 4 is a Monday, n=4
            // and Monday of week 1 gives 7+1-4=4.
            DateTime datetime = new DateTime(year, 1, 4);
            int n = (int)datetime.DayOfWeek;
            if (n == 0)
            {
                n = 7;
            }
            n += 3;

            int dayOfYear = week * 7 + diff - n;

            // Days before January 1 or after December 31 roll into the neighbouring year.
            if (dayOfYear < 1)
            {
                year--;
                dayOfYear += DaysInYear(year);
            }
            else if (dayOfYear > DaysInYear(year))
            {
                dayOfYear -= DaysInYear(year);
                year++;
            }

            // FromDayOfYear takes a 0-based day and sets this instance to that day's midnight, so
            // this call also overwrites the stored seconds.
            return FromDayOfYear(year, dayOfYear - 1);
        }

        /// <summary>
        /// Row 0 holds month lengths for common years and row 1 for leap years; IsLeapYear picks
        /// the row.
        /// </summary>
        public readonly static Int32[,] daysInMonth = new Int32[2, 12] {
		    { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 },
            { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 }};

        public UInt32 FromDayOfYear(int year, int dayOfYear)
        {
            int leapYear = IsLeapYear(year) ? 1 : 0;

            int d = dayOfYear;
            int m = 0;
            // Subtracts whole months while the remaining 0-based day reaches past the current
            // month. In a leap year, day 59 leaves 28 after January, which is less than February's
            // 29, so the date is February 29.
            for (; m < 12 && d >= daysInMonth[leapYear, m]; ++m)
                d -= daysInMonth[leapYear, m];
            // m reaching 12 means the day is past the year's end: 0 is returned and the instance
            // is left unchanged.
            if (m == 12)
            {
                return 0;
            }
            SetTime(year, m + 1, d + 1);
            return m_dwTimeSec;
        }

        public static UInt32 GetAbsoluteWeekOfYear(DateTime date)
        {
            int diff = (int)date.DayOfWeek;
            if (diff == 0)
            {
                diff = 7;
            }
            // With Monday=1..Sunday=7, (dayOfYear - weekday + 10) / 7 gives the ISO week, and the
            // sum is at least 4. Week 0 means the previous year's last week, and 53 may belong to
            // the next year. January 1 on a Friday gives (1-5+10)/7 = 0.
            UInt32 week = (((UInt32)(date.DayOfYear - diff + 10)) / 7);
            return week;
        } //0~53


        public static bool IsLeapYear(int year)
        {
            // Gregorian rule: a year divisible by 4 but not by 100, or divisible by 400, is a leap
            // year.
            if (year % 4 == 0 && year % 100 != 0)
                return true;

            if (year % 400 == 0)
                return true;

            return false;
        }

        public static int DaysInYear(int year)
        {
            if (IsLeapYear(year))
                return 366;
            return 365;
        }

        public static bool IsBiggerTime(string timeStr)
        {
            CSecTime offlineTime = new CSecTime();
            // If timeStr fails to parse, offlineTime keeps 0 seconds and the result is true.
            offlineTime.SetTime(timeStr);

            CSecTime currentTime = CSecTime.GetCurTime();

            // Equal times also count as bigger.
            return currentTime.GetTimeSec() >= offlineTime.GetTimeSec();
        }
    }

}
