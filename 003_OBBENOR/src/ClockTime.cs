/*
 * Finds the nearest past or future moment that matches a partially specified calendar pattern. A
 * pattern has minute, hour, day of month, month, day of week, day of year and year, and -1 in any
 * date field means "any". Parse builds a pattern from text such as "m30H8W1". GetLastClockTime and
 * GetNextClockTime each split the reference CSecTime into calendar fields. They then pick a search
 * by the most specific field set (day of year, then month, then day, then day of week, else daily)
 * and step back or forward from a first candidate for up to ten years. Each candidate is checked
 * with the == operator, which calls IsSameDay and then compares hour and minute. IsInTheSamePeriod
 * pairs an open pattern with a close pattern to test whether a date falls between them.
 */
using System;

namespace OBBENOR
{
    public class ClockTime
    {

        /// <summary>
        /// Minute of the hour the pattern fires at; -1 makes == accept any minute, but Parse starts
        /// it at 0, so a parsed pattern always has a concrete minute.
        /// </summary>
        public int Minute;

        public int Hour;

        /// <summary>
        /// Day of the month, compared directly with GetAbsoluteDayOfMonth; -1 means any day.
        /// </summary>
        public int Day;

        /// <summary>
        /// One-based month (1 = January), compared with GetAbsoluteMonth() + 1; -1 means any month.
        /// </summary>
        public int Month;

        /// <summary>
        /// Day of week, compared with the raw value of GetAbsoluteDayOfWeek without any offset; -1
        /// means any weekday.
        /// </summary>
        public int DayOfWeek;

        /// <summary>
        /// One-based day of the year, compared with GetAbsoluteDayOfYear() + 1; the value 366 makes
        /// the searches skip to leap years.
        /// </summary>
        public int DayOfYear;

        /// <summary>
        /// Full calendar year, compared with GetAbsoluteYearFrom1900() + 1900. When set, it also
        /// bounds both searches, so a last-time search fails once it would go before this year and
        /// a next-time search fails once it would pass it.
        /// </summary>
        public int Year;

        /// <summary>
        /// Days per month for a common year, indexed by month - 1; every user adds one for February
        /// when IsLeapYear is true.
        /// </summary>
        private readonly int[] sm_abtDays = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        public ClockTime()
        {

        }

        /// <summary>
        /// Hour and minute are required, and every date field defaults to -1 so that it matches any
        /// value.
        /// </summary>
        public ClockTime(int cMinute, int cHour, int cDay = -1, int cMonth = -1, int cDayOfWeek = -1, int shDayOfYear = -1, int nYear = -1)
        {
            Minute = cMinute;
            Hour = cHour;
            Day = cDay;
            Month = cMonth;
            DayOfWeek = cDayOfWeek;
            DayOfYear = shDayOfYear;
            Year = nYear;
        }

        /// <summary>
        /// Reads the run of ASCII digits starting at begin and returns its decimal value, setting
        /// end to the first non-digit index. If there are no digits it returns 0 with end == begin,
        /// which Parse treats as an error. Long digit runs overflow int silently, because the
        /// arithmetic is unchecked.
        /// </summary>
        static private int GetNumber(string str, int begin, out int end)
        {
            int nRes = 0;
            end = begin;
            while (end < str.Length)
            {
                if (str[end] < '0' || str[end] > '9')
                {
                    break;
                }
                nRes = nRes * 10 + (str[end] - '0');
                ++end;
            }
            return nRes;
        }

        /// <summary>
        /// Parses a sequence of letter-number pairs: m minute, H hour, D day, M month, W weekday, y
        /// day of year, Y year. For example "m30H8W1" gives Minute 30, Hour 8, DayOfWeek 1, with
        /// all other date fields -1. A later pair for the same letter overwrites an earlier one,
        /// and any other character makes the whole parse fail. On failure, clock still holds the
        /// fields parsed so far.
        /// </summary>
        static public bool Parse(string time, out ClockTime clock)
        {
            // Minute and hour start at 0 rather than -1, so text that omits them means midnight,
            // not a wildcard.
            clock = new ClockTime(0, 0, -1, -1, -1, -1, -1);
            if (string.IsNullOrEmpty(time))
            {
                return false;
            }
            // The loop index is advanced only through the out parameter of GetNumber, which leaves
            // i on the next letter after the digits.
            for (int i = 0; i < time.Length; )
            {
                int nextPos = i + 1;
                switch (time[i])
                {
                    case 'm':
                        {
                            clock.Minute = ClockTime.GetNumber(time, nextPos, out i);
                        }
                        break;
                    case 'H':
                        {
                            clock.Hour = ClockTime.GetNumber(time, nextPos, out i);
                        }
                        break;
                    case 'D':
                        {
                            clock.Day = ClockTime.GetNumber(time, nextPos, out i);
                        }
                        break;
                    case 'M':
                        {
                            clock.Month = ClockTime.GetNumber(time, nextPos, out i);
                        }
                        break;
                    case 'W':
                        {
                            clock.DayOfWeek = ClockTime.GetNumber(time, nextPos, out i);
                        }
                        break;
                    case 'y':
                        {
                            clock.DayOfYear = ClockTime.GetNumber(time, nextPos, out i);
                        }
                        break;
                    case 'Y':
                        {
                            clock.Year = ClockTime.GetNumber(time, nextPos, out i);
                        }
                        break;
                    default:
                        {
                            return false;
                        }
                }
                // A letter with no digits after it, such as "H" in "Hm5", leaves i equal to
                // nextPos; the parse is rejected here, which also keeps the loop from stalling.
                if (i == nextPos)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gregorian rule: 2024 and 2000 are leap years, and 1900 is not.
        /// </summary>
        static public bool IsLeapYear(int year)
        {
            return year % 4 == 0 && year % 100 != 0 || year % 400 == 0;
        }

        /// <summary>
        /// Reports whether date lies inside an open/close window. It first needs a most recent open
        /// at or before date and a next close strictly after date, otherwise it returns false. The
        /// result is true when close has no earlier occurrence, or open has no later one within the
        /// search window. Otherwise the occurrences must be ordered last close &lt; last open &lt;
        /// next close &lt; next open, meaning no close has happened since the last open.
        /// </summary>
        static public bool IsInTheSamePeriod(ClockTime openClock, ClockTime closeClock, CSecTime date)
        {
            CSecTime lastOpenTime;
            // CLOCK_CLOSE_RANGE keeps the reference minute itself, so an open firing exactly at
            // date counts as already open.
            if (false == openClock.GetLastClockTime(date, out lastOpenTime, EClockRange.CLOCK_CLOSE_RANGE))
                return false;

            CSecTime nextCloseTime;
            // CLOCK_OPEN_RANGE shifts the reference a minute ahead, so a close at the same minute
            // as date is not taken as the next close.
            if (false == closeClock.GetNextClockTime(date, out nextCloseTime, ClockTime.EClockRange.CLOCK_OPEN_RANGE))
                return false;



            bool bRes = false;

            CSecTime lastCloseTime;
            if (false == closeClock.GetLastClockTime(date, out lastCloseTime, EClockRange.CLOCK_CLOSE_RANGE))
            { bRes = true; }

            CSecTime nextOpenTime;
            if (false == openClock.GetNextClockTime(date, out nextOpenTime, EClockRange.CLOCK_OPEN_RANGE))
            { bRes = true; }


            if ((lastCloseTime < lastOpenTime) && (lastOpenTime < nextCloseTime) && (nextCloseTime < nextOpenTime))
                bRes = true;
            return bRes;
        }

        /// <summary>
        /// Returns, in poLastClockTime, the latest moment at or before roTime that matches this
        /// pattern. It returns false when the pattern's Year bound is passed or when nothing
        /// matches within about ten years. The DayOfWeek branch and the daily branch compute the
        /// answer arithmetically and do not recheck it with ==.
        /// </summary>
        public bool GetLastClockTime(CSecTime roTime, out CSecTime poLastClockTime, EClockRange nRange)
        {
            poLastClockTime = new CSecTime();

            CSecTime oTime = roTime;
            // With CLOCK_OPEN_RANGE the reference moves back 60 seconds, so a pattern that matches
            // the reference minute itself is excluded and the result is strictly earlier.
            if (nRange == EClockRange.CLOCK_OPEN_RANGE)
            {
                oTime.SetTime(oTime.GetTimeSec() - 60);
            }

            // Day of year and month are converted to one-based values and the year to a full year,
            // to match the pattern fields; day of month, weekday, hour and minute are used as
            // returned.
            int nTimeDayOfYear = (int)(oTime.GetAbsoluteDayOfYear()) + 1;
            int nTimeYear = (int)(oTime.GetAbsoluteYearFrom1900()) + 1900;
            int nTimeMonth = (int)(oTime.GetAbsoluteMonth()) + 1;
            int nTimeDay = (int)(oTime.GetAbsoluteDayOfMonth());
            int nTimeWeek = (int)(oTime.GetAbsoluteDayOfWeek());
            int nTimeHour = (int)(oTime.GetAbsoluteHoursAfterDay());
            int nTimeMinute = (int)(oTime.GetAbsoluteMinutesAfterHour());

            int nExactYear = nTimeYear;
            int nExactMonth = nTimeMonth;
            int nExactDay = nTimeDay;

            // The result always uses this pattern's Hour and Minute; only the date part is
            // searched.
            int nExactHour = Hour;
            int nExactMinute = Minute;

            if (-1 != Month)
            {
                nExactMonth = Month;
            }

            if (-1 != Day)
            {
                nExactDay = Day;
            }

            // A reference year already before Year can have no earlier match, so the search stops
            // at once.
            if (-1 != Year)
            {
                if (nExactYear < Year)
                { return false; }
            }

            // Day-of-year pattern: use this year if that day and time have already been reached,
            // otherwise last year. For example, DayOfYear 100 with a reference on day 50 starts in
            // the previous year.
            if (-1 != DayOfYear)
            {
                if (nTimeDayOfYear < DayOfYear)
                {
                    nExactYear -= 1;
                }
                else if (nTimeDayOfYear == DayOfYear && (nTimeHour < Hour || (nTimeHour == Hour && nTimeMinute < Minute)))
                {
                    nExactYear -= 1;
                }

                // The search is limited to years greater than ten years before the reference year;
                // after that it gives up with false.
                while (nExactYear > nTimeYear - 10)
                {
                    // Day 366 exists only in leap years, so the candidate year is moved back to
                    // the nearest leap year.
                    if (DayOfYear == 366)
                    {
                        while (!ClockTime.IsLeapYear(nExactYear))
                        {
                            nExactYear -= 1;
                        }
                    }
                    if (-1 != Year)
                    {
                        if (nExactYear < Year)
                        { return false; }
                    }
                    poLastClockTime = this.MakeTime(nExactYear, DayOfYear, nExactHour, nExactMinute, 0);
                    // The == operator rechecks every set field (for example DayOfWeek), so a date
                    // with the right day of year but the wrong weekday makes the loop try an
                    // earlier year.
                    if (this == poLastClockTime)
                    {
                        return true;
                    }
                    nExactYear -= 1;
                }
                return false;
            }

            // Month pattern: the first candidate goes back a year when the target month, or the
            // target day and time within it, has not yet been reached this year.
            if (-1 != Month)
            {
                if (nTimeMonth < Month)
                {
                    nExactYear -= 1;
                }
                else if (-1 != Day && nTimeDay < Day && nTimeMonth == Month)
                {
                    nExactYear -= 1;
                }
                else if (-1 != Day && nTimeDay == Day && nTimeMonth == Month)
                {
                    if (nTimeHour < Hour || (nTimeHour == Hour && nTimeMinute < Minute))
                    {
                        nExactYear -= 1;
                    }
                }
                else if (-1 == Day && nTimeMonth == Month && (nTimeHour < Hour || (nTimeHour == Hour && nTimeMinute < Minute)))
                {
                    // No fixed day, same month, and time of day not yet reached: the candidate is
                    // yesterday, which may become 0 when the reference is the 1st.
                    nExactDay -= 1;
                }
                // Outside the target month, or after stepping back from the 1st, the candidate is
                // the month's last day. For example, Month 2 with a reference of 2024-03-10 gives
                // 2024-02-29. A day of 0 also moves the candidate to the previous year.
                if (-1 == Day && (nTimeMonth != Month || nExactDay == 0))
                {
                    if (nExactDay == 0)
                    { nExactYear -= 1; }
                    nExactDay = sm_abtDays[Month - 1];
                    if (ClockTime.IsLeapYear(nExactYear) && Month == 2)
                    { ++nExactDay; }
                }

                if (-1 != Year)
                {
                    if (nExactYear < Year)
                    { return false; }
                }
                poLastClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                if (this == poLastClockTime)
                {
                    return true;
                }
                // Steps back further. With no fixed day it moves back one day and wraps from day 1
                // to the month's last day of the previous year; with a fixed day it moves back one
                // year.
                while (nExactYear > nTimeYear - 10)
                {
                    if (-1 == Day)
                    {
                        if (nExactDay == 1)
                        {
                            int day = sm_abtDays[Month - 1];
                            if (ClockTime.IsLeapYear(nExactYear - 1) && Month == 2)
                            { ++day; }
                            nExactDay = day;
                            nExactYear -= 1;
                        }
                        else
                        {
                            nExactDay -= 1;
                        }
                    }
                    else
                    {
                        nExactYear -= 1;
                    }

                    if (-1 != Year)
                    {
                        if (nExactYear < Year)
                        { return false; }
                    }
                    // Tries each day from the current candidate down to the 1st until == accepts
                    // one.
                    while (nExactDay >= 1)
                    {
                        poLastClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                        if (this == poLastClockTime)
                        {
                            return true;
                        }
                        nExactDay -= 1;
                    }
                    // Resetting to 1 when there is no fixed day makes the next outer step wrap to
                    // the previous year.
                    nExactDay = (-1 == Day) ? 1 : Day;
                }
                return false;
            }

            // Day-of-month pattern: use this month if that day and time have been reached,
            // otherwise the previous month. For example, Day 15 with a reference of 2024-01-10
            // gives 2023-12-15.
            if (-1 != Day)
            {
                if (nTimeDay < Day)
                {
                    if (nTimeMonth == 1)
                    {
                        nExactMonth = 12;
                        nExactYear -= 1;
                    }
                    else
                    {
                        nExactMonth -= 1;
                    }
                }
                else if (nTimeDay == Day)
                {
                    if (nTimeHour < Hour || (nTimeHour == Hour && nTimeMinute < Minute))
                    {
                        if (nTimeMonth == 1)
                        {
                            nExactMonth = 12;
                            nExactYear -= 1;
                        }
                        else
                        {
                            nExactMonth -= 1;
                        }
                    }
                }
                if (-1 != Year)
                {
                    if (nExactYear < Year)
                    { return false; }
                }
                poLastClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                if (this == poLastClockTime)
                {
                    return true;
                }
                // The first candidate failed ==, so the month-by-month search starts one month
                // earlier, wrapping January to December of the previous year.
                if (nExactMonth == 1)
                {
                    nExactMonth = 12;
                    nExactYear -= 1;
                }
                else
                {
                    nExactMonth -= 1;
                }

                // Walks back through the months of each year, December to January, and then one
                // more year, until == accepts a date or the ten-year window ends.
                while (nExactYear > nTimeYear - 10)
                {
                    if (-1 != Year)
                    {
                        if (nExactYear < Year)
                        { return false; }
                    }
                    while (nExactMonth >= 1)
                    {
                        poLastClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                        if (this == poLastClockTime)
                        {
                            return true;
                        }
                        nExactMonth -= 1;
                    }
                    nExactMonth = 12;
                    nExactYear -= 1;
                }
                return false;
            }

            // daySeek is the number of days back to the latest matching weekday. For example, a
            // Wednesday (3) reference with DayOfWeek 1 gives 2, and a Monday reference with
            // DayOfWeek 3 gives 7 - 2 = 5. The same weekday gives 7 when its time has not yet
            // come, and 0 otherwise.
            if (-1 != DayOfWeek)
            {
                int daySeek = 0;
                if (nTimeWeek < DayOfWeek)
                {
                    daySeek = 7 - (DayOfWeek - nTimeWeek);
                }
                else if (nTimeWeek > DayOfWeek)
                {
                    daySeek = nTimeWeek - DayOfWeek;
                }
                else if (nTimeHour < Hour || (nTimeHour == Hour && nTimeMinute < Minute))
                {
                    daySeek = 7;
                }

                // Going back daySeek days would reach day 0 or earlier, so the rest is taken from
                // the previous month. For example, 2024-03-02 minus 3 days gives February with 29
                // days, and 29 - (3 - 2) = 28, so February 28.
                if (nExactDay <= daySeek)
                {
                    if (nExactMonth == 1)
                    {
                        nExactMonth = 12;
                        nExactYear -= 1;
                    }
                    else
                    {
                        nExactMonth -= 1;
                    }

                    int day = sm_abtDays[nExactMonth - 1];
                    if (nExactMonth == 2 && ClockTime.IsLeapYear(nExactYear))
                    { ++day; }
                    nExactDay = day - (daySeek - nExactDay);
                }
                else
                {
                    nExactDay -= daySeek;
                }
                if (-1 != Year)
                {
                    if (nExactYear < Year)
                    { return false; }
                }
                poLastClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
            }
            else
            {
                // No date fields set (daily pattern): yesterday when today's Hour:Minute is still
                // ahead, wrapping to the last day of the previous month or year; otherwise today.
                if (nTimeHour < Hour || (nTimeHour == Hour && nTimeMinute < Minute))
                {
                    if (nExactDay == 1)
                    {
                        if (nExactMonth == 1)
                        {
                            nExactMonth = 12;
                            nExactYear -= 1;
                        }
                        else
                        {
                            nExactMonth -= 1;
                        }
                        nExactDay = sm_abtDays[nExactMonth - 1];

                        if (nExactMonth == 2 && ClockTime.IsLeapYear(nExactYear))
                        { ++nExactDay; }
                    }
                    else
                    {
                        nExactDay -= 1;
                    }
                    if (-1 != Year)
                    {
                        if (nExactYear < Year)
                        { return false; }
                    }
                    poLastClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                    return true;
                }
                else
                {
                    poLastClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                }
            }
            return true;
        }

        /// <summary>
        /// Mirror of GetLastClockTime: returns, in poNextClockTime, the earliest moment at or after
        /// roTime that matches this pattern. It searches forward up to ten years and fails once the
        /// Year bound is passed. As before, only the searching branches recheck their candidates
        /// with ==.
        /// </summary>
        public bool GetNextClockTime(CSecTime roTime, out CSecTime poNextClockTime, EClockRange nRange)
        {
            poNextClockTime = new CSecTime();

            CSecTime oTime = roTime;
            // With CLOCK_OPEN_RANGE the reference moves 60 seconds ahead, so a match at the
            // reference minute is excluded and the result is strictly later.
            if (nRange == EClockRange.CLOCK_OPEN_RANGE)
            {
                oTime.SetTime(oTime.GetTimeSec() + 60);
            }

            int nTimeDayOfYear = (int)(oTime.GetAbsoluteDayOfYear()) + 1;
            int nTimeYear = (int)(oTime.GetAbsoluteYearFrom1900()) + 1900;
            int nTimeMonth = (int)(oTime.GetAbsoluteMonth()) + 1;
            int nTimeDay = (int)(oTime.GetAbsoluteDayOfMonth());
            int nTimeWeek = (int)(oTime.GetAbsoluteDayOfWeek());
            int nTimeHour = (int)(oTime.GetAbsoluteHoursAfterDay());
            int nTimeMinute = (int)(oTime.GetAbsoluteMinutesAfterHour());

            int nExactYear = nTimeYear;
            int nExactMonth = nTimeMonth;
            int nExactDay = nTimeDay;

            int nExactHour = Hour;
            int nExactMinute = Minute;

            if (-1 != Month)
            {
                nExactMonth = Month;
            }

            if (-1 != Day)
            {
                nExactDay = Day;
            }

            if (-1 != Year)
            {
                if (nExactYear > Year)
                { return false; }
            }

            // Day-of-year pattern: use next year if that day and time have already passed this
            // year; day 366 advances to the next leap year.
            if (-1 != DayOfYear)
            {
                if (nTimeDayOfYear > DayOfYear)
                {
                    nExactYear += 1;
                }
                else if (nTimeDayOfYear == DayOfYear)
                {
                    if (nTimeHour > Hour || (nTimeHour == Hour && nTimeMinute > Minute))
                    {
                        nExactYear += 1;
                    }
                }
                if (-1 != Year && nExactYear > Year)
                {
                    return false;
                }
                // The forward search is limited to years before the reference year plus ten.
                while (nExactYear < nTimeYear + 10)
                {
                    if (DayOfYear == 366)
                    {
                        while (!ClockTime.IsLeapYear(nExactYear))
                        {
                            nExactYear += 1;
                        }
                    }
                    if (-1 != Year && nExactYear > Year)
                    { return false; }
                    poNextClockTime = this.MakeTime(nExactYear, DayOfYear, nExactHour, nExactMinute, 0);
                    if (this == poNextClockTime)
                    {
                        return true;
                    }
                    nExactYear += 1;
                }
                return false;
            }

            // Month pattern: the first candidate moves to next year when the target month, or the
            // target day and time within it, has already passed this year.
            if (-1 != Month)
            {
                if (nTimeMonth > Month)
                {
                    nExactYear += 1;
                }
                else if (-1 != Day && nTimeDay > Day && nTimeMonth == Month)
                {
                    nExactYear += 1;
                }
                else if (-1 != Day && nTimeDay == Day && nTimeMonth == Month)
                {
                    if (nTimeHour > Hour || (nTimeHour == Hour && nTimeMinute > Minute))
                    {
                        nExactYear += 1;
                    }
                }
                // With no fixed day and the reference outside the target month, the first
                // candidate is the 1st of that month.
                if (-1 == Day && nTimeMonth != Month)
                {
                    nExactDay = 1;
                }

                if (-1 != Year)
                {
                    if (nExactYear > Year)
                    { return false; }
                }
                poNextClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                if (this == poNextClockTime)
                {
                    return true;
                }
                // With no fixed day, tries the remaining days of the month in turn, then the 1st
                // of the month in the following year; with a fixed day, only the year advances.
                while (nExactYear < nTimeYear + 10)
                {
                    while (true)
                    {
                        if (-1 == Day)
                        {
                            int day = sm_abtDays[Month - 1];
                            if (ClockTime.IsLeapYear(nExactYear) && Month == 2)
                            { ++day; }
                            nExactDay = nExactDay + 1;

                            while (nExactDay <= day)
                            {
                                poNextClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                                if (this == poNextClockTime)
                                {
                                    return true;
                                }
                                ++nExactDay;
                            }
                            nExactDay = 1;
                        }
                        // Each pass moves one year ahead and tries the same month and day there,
                        // failing once Year is exceeded.
                        ++nExactYear;
                        if (-1 != Year)
                        {
                            if (nExactYear > Year)
                            { return false; }
                        }
                        poNextClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                        if (this == poNextClockTime)
                        {
                            return true;
                        }

                        if (nExactYear >= nTimeYear + 10)
                        {
                            break;
                        }
                    }
                }
                return false;
            }

            // Day-of-month pattern: move to the next month when that day and time have already
            // passed this month. For example, Day 5 with a reference of 2024-12-20 gives
            // 2025-01-05.
            if (-1 != Day)
            {
                if (nTimeDay > Day)
                {
                    if (nTimeMonth == 12)
                    {
                        nExactMonth = 1;
                        nExactYear = nExactYear + 1;
                    }
                    else
                    {
                        ++nExactMonth;
                    }
                }
                else if (nTimeDay == Day)
                {
                    if (nTimeHour > Hour || (nTimeHour == Hour && nTimeMinute > Minute))
                    {
                        if (nTimeMonth == 12)
                        {
                            nExactMonth = 1;
                            nExactYear = nExactYear + 1;
                        }
                        else
                        {
                            nExactMonth = nExactMonth + 1;
                        }
                    }
                }
                if (-1 != Year)
                {
                    if (nExactYear > Year)
                    { return false; }
                }
                poNextClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                if (this == poNextClockTime)
                {
                    return true;
                }
                // The first candidate failed ==, so the search continues from the following month,
                // wrapping December to January of the next year.
                ++nExactMonth;
                if (nExactMonth > 12)
                {
                    nExactMonth = 1;
                    ++nExactYear;
                }

                // Tries each remaining month of the year, then January of the next year, until ==
                // accepts a date or the window ends.
                while (nExactYear < nTimeYear + 10)
                {
                    while (true)
                    {
                        if (-1 != Year)
                        {
                            if (nExactYear > Year)
                            { return false; }
                        }
                        poNextClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                        if (this == poNextClockTime)
                        {
                            return true;
                        }
                        ++nExactMonth;

                        if (nExactMonth > 12)
                        {
                            break;
                        }
                    }
                    nExactMonth = 1;
                    ++nExactYear;
                }
                return false;
            }

            // daySeek is the number of days ahead to the next matching weekday. For example, a
            // Friday (5) reference with DayOfWeek 1 gives 7 - 4 = 3. The same weekday gives 7 when
            // its time has passed, and 0 otherwise.
            if (-1 != DayOfWeek)
            {
                int daySeek = 0;
                if (nTimeWeek > DayOfWeek)
                {
                    daySeek = 7 - (nTimeWeek - DayOfWeek);
                }
                else if (nTimeWeek < DayOfWeek)
                {
                    daySeek = DayOfWeek - nTimeWeek;
                }
                else if (nTimeHour > Hour || (nTimeHour == Hour && nTimeMinute > Minute))
                {
                    daySeek = 7;
                }

                nExactDay = nExactDay + daySeek;

                // Days past the month's end carry into the next month, and December carries into
                // January of the next year.
                if (nExactMonth != 2)
                {
                    if (nExactDay > sm_abtDays[nExactMonth - 1])
                    {
                        nExactDay -= sm_abtDays[nExactMonth - 1];
                        ++nExactMonth;
                        if (nExactMonth > 12)
                        {
                            nExactMonth = 1;
                            ++nExactYear;
                        }
                    }
                }
                else
                {
                    // February's length depends on the year; the carry goes into March, so the
                    // year never changes here.
                    if (nExactDay > 29 || (false == ClockTime.IsLeapYear(nExactYear) && nExactDay > 28))
                    {
                        int day = ClockTime.IsLeapYear(nExactYear) ? 29 : 28;
                        nExactDay = nExactDay - day;
                        ++nExactMonth;
                    }
                }

                if (-1 != Year)
                {
                    if (nExactYear > Year)
                    { return false; }
                }
                poNextClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
            }
            else
            {
                // Daily pattern: tomorrow when today's Hour:Minute has already passed, otherwise
                // today.
                if (nTimeHour > Hour || (nTimeHour == Hour && nTimeMinute > Minute))
                {
                    ++nExactDay;
                    if (nExactDay > sm_abtDays[nExactMonth - 1])
                    {
                        // The table holds 28 for February, so day 29 needs its own test. For
                        // example, 2024-02-28 after the set time gives day 29, which stays in
                        // February because 2024 is a leap year; in 2023 it would roll to March 1.
                        if (nExactMonth != 2 || (false == ClockTime.IsLeapYear(nExactYear) || nExactDay > 29))
                        {
                            nExactDay = 1;
                            nExactMonth = nExactMonth + 1;
                            if (nExactMonth > 12)
                            {
                                ++nExactYear;
                                nExactMonth = 1;
                            }
                        }
                    }
                    if (-1 != Year)
                    {
                        if (nExactYear > Year)
                        { return false; }
                    }
                    poNextClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                    return true;
                }
                else
                {
                    poNextClockTime = this.MakeTime(nExactYear, nExactMonth, nExactDay, nExactHour, nExactMinute, 0);
                }
            }
            return true;
        }

        /// <summary>
        /// Checks only the date part: every set field among Day, DayOfWeek, Month, DayOfYear and
        /// Year must equal the matching value of time, with the same offsets used by the searches.
        /// Fields equal to -1 are skipped.
        /// </summary>
        public bool IsSameDay(CSecTime time)
        {
            bool bRes = false;
            if (-1 == Day || Day == (int)(time.GetAbsoluteDayOfMonth()))
            {
                if (-1 == DayOfWeek || DayOfWeek == (int)(time.GetAbsoluteDayOfWeek()))
                {
                    if (-1 == Month || Month == (int)(time.GetAbsoluteMonth() + 1))
                    {
                        if (-1 == DayOfYear || DayOfYear == (int)(time.GetAbsoluteDayOfYear() + 1))
                        {
                            if (-1 != Year)
                            {
                                bRes = (Year == (int)(time.GetAbsoluteYearFrom1900() + 1900));
                            }
                            else
                            { bRes = true; }
                        }
                    }
                }
            }
            return bRes;
        }

        /// <summary>
        /// Converts a one-based day of year into month and day by adding month lengths until the
        /// day falls inside a month or ends exactly on a month's last day. For example, in 2024 day
        /// 60 gives February 29 (31 + 29), and day 61 gives March 1.
        /// </summary>
        private CSecTime MakeTime(int year, int dayOfYear, int hour, int minute, int second)
        {
            int count = 0;
            int month = 1;
            int day = 1;
            bool leapYear = ClockTime.IsLeapYear(year);
            while (month <= 12)
            {
                int monthDays = sm_abtDays[month - 1];
                if (month == 2)
                {
                    if (leapYear)
                    {
                        ++monthDays;
                    }
                }
                if (count + monthDays > dayOfYear)
                {
                    break;
                }
                else
                {
                    count += monthDays;
                    if (count == dayOfYear)
                    {
                        break;
                    }
                }
                ++month;
            }

            // A day of year beyond the year's length leaves month at 13, so it is clamped to
            // December before indexing the table.
            if (month > 12)
            {
                month = 12;
            }

            // A running total equal to dayOfYear means the day is the last day of the month where
            // the loop stopped.
            if (count == dayOfYear)
            {
                day = sm_abtDays[month - 1];
                if (month == 2)
                {
                    if (leapYear)
                    {
                        ++day;
                    }
                }
            }
            else
            {
                day = dayOfYear - count;
            }
            return this.MakeTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Builds a new CSecTime from the calendar fields through SetTime; month here is one-based,
        /// as in the pattern fields.
        /// </summary>
        private CSecTime MakeTime(int year, int month, int day, int hour, int minute, int second)
        {
            CSecTime spTime = new CSecTime();
            spTime.SetTime(year, month, day, hour, minute, second);
            return spTime;
        }

        /// <summary>
        /// Tests whether a concrete time satisfies the pattern: a null on either side gives false,
        /// then the date must pass IsSameDay, and hour and minute must match unless set to -1.
        /// </summary>
        public static bool operator ==(ClockTime clock, CSecTime time)
        {
            if (object.ReferenceEquals(clock, null) || object.ReferenceEquals(time, null))
            {
                return false;
            }
            if (false == clock.IsSameDay(time))
            {
                return false;
            }
            return (-1 == clock.Hour || ((long)time.GetAbsoluteHoursAfterDay()) == clock.Hour) && (-1 == clock.Minute || ((long)time.GetAbsoluteMinutesAfterHour()) == clock.Minute);
        }

        public static bool operator !=(ClockTime clock, CSecTime time)
        {
            return !(clock == time);
        }

        /// <summary>
        /// Field-by-field equality of all seven pattern fields for another ClockTime; any other
        /// object falls back to object equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ClockTime)
            {
                ClockTime clock = obj as ClockTime;
                if (Year != clock.Year)
                { return false; }
                if (Month != clock.Month)
                { return false; }
                if (Day != clock.Day)
                { return false; }
                if (DayOfWeek != clock.DayOfWeek)
                { return false; }
                if (DayOfYear != clock.DayOfYear)
                { return false; }
                if (Hour != clock.Hour)
                { return false; }
                if (Minute != clock.Minute)
                { return false; }
                return true;
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Chooses whether the reference minute itself may match: OPEN shifts the reference one
        /// minute away in the search direction, and CLOSE uses it unchanged.
        /// </summary>
        public enum EClockRange
        {
            CLOCK_OPEN_RANGE,
            CLOCK_CLOSE_RANGE,
        }
    }
}
