using System;
using System.Collections.Generic;

namespace SOLVETRA.Datetime
{
    /// <summary>
    /// Contains some helper functions for various time zones.
    /// </summary>
    public class TimeZones
    {
        /// <summary>
        /// Gets the number of the first sunday in the given month.
        /// </summary>
        public static int GetFirstSundayInMonth(DateTime datetime)
        {
            // The first Sunday always falls on day 1 to 7, so this always returns before the 0 at
            // the end.
            for (int i = 1; i < 8; ++i)
            {
                DateTime d = new DateTime(datetime.Year, datetime.Month, i);
                if (d.DayOfWeek == DayOfWeek.Sunday)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Gets the number of the second sunday in the given month.
        /// </summary>
        public static int GetSecondSundayInMonth(DateTime datetime)
        {
            int firstSunday = GetFirstSundayInMonth(datetime);
            // Searches the seven days after the first Sunday. For a month whose first Sunday is
            // the 3rd, this gives the 10th.
            for (int i = firstSunday + 1; i < firstSunday + 8; ++i)
            {
                DateTime d = new DateTime(datetime.Year, datetime.Month, i);
                if (d.DayOfWeek == DayOfWeek.Sunday)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Gets the number of the last sunday in the given month.
        /// </summary>
        public static int GetLastSundayInMonth(DateTime datetime)
        {
            DateTime nextMonth = new DateTime(datetime.Year, datetime.Month, 1).AddMonths(1);
            // Stepping back one day from the 1st of the next month gives the month's length: 28 to
            // 31.
            int lastDay = (nextMonth - new TimeSpan(1, 0, 0, 0)).Day;
            // The last seven days always contain a Sunday.
            for (int i = lastDay; i > lastDay - 8; --i)
            {
                DateTime d = new DateTime(datetime.Year, datetime.Month, i);
                if (d.DayOfWeek == DayOfWeek.Sunday)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Gets time to GMT (E.G. as used by Worldpokertour) in dependence to 
        /// given time zone code. The code uses the time zone codes of worldpokertour.com
        /// </summary>
        public static Dictionary<string, TimeSpan> TimeOffsets
        {
            get
            {
                return timeOffsets;
            }
        }
        /// <summary>
        /// Offsets are from GMT. Negative hour and minute values together give -3:30 for NST.
        /// </summary>
        private static Dictionary<string, TimeSpan> timeOffsets = new Dictionary<string, TimeSpan>
        {
            // GMT-Europe
            { "GMT", new TimeSpan (0, 0, 0) },
            { "WET", new TimeSpan (0, 0, 0) },
            { "WEST", new TimeSpan (1, 0, 0) },
            { "CET", new TimeSpan (1, 0, 0) },
            { "CEST", new TimeSpan (2, 0, 0) },
            { "EET", new TimeSpan (2, 0, 0) },
            { "EEST", new TimeSpan (3, 0, 0) },
            
            // USA-Time Zones.
            { "NST", new TimeSpan(-3,-30, 0) },
            { "NDT", new TimeSpan(-2,-30, 0) },
            { "AT", new TimeSpan(-4, 0, 0) },
            { "AST", new TimeSpan(-4, 0, 0) },
            { "ADT", new TimeSpan(-3, 0, 0) },
            { "ET", new TimeSpan(-5, 0, 0) },
            { "EST", new TimeSpan(-5, 0, 0) },
            { "EDT", new TimeSpan(-4, 0, 0) },
            { "CT", new TimeSpan(-6, 0, 0) },
            { "CST", new TimeSpan(-6, 0, 0) },
            { "CDT", new TimeSpan(-5, 0, 0) },
            { "MT", new TimeSpan(-7, 0, 0) },
            { "MST", new TimeSpan(-7, 0, 0) },
            { "MDT", new TimeSpan(-6, 0, 0) },
            { "PT", new TimeSpan(-8, 0, 0) },
            { "PST", new TimeSpan(-8, 0, 0) },
            { "PDT", new TimeSpan(-7, 0, 0) },
            { "AKT", new TimeSpan(-9, 0, 0) },
            { "AKST", new TimeSpan(-9, 0, 0) },
            { "AKDT", new TimeSpan(-8, 0, 0) },
            { "HST", new TimeSpan(-10,0, 0) }
        };

        /// <summary>
        /// Returns true if the time zone of the given date and the given timezone is summer time.
        /// </summary>
        public static bool IsDaylightSavingTimeUSA(DateTime datetime, string timezone)
        {
            if (TimeOffsets.ContainsKey(timezone))
            {
                // This only works with USA timezones.
                TimeSpan offset = TimeOffsets[timezone];
                // Only standard time codes whose hour offset is from -9 to -5 pass. Daylight codes
                // (EDT, CDT, MDT, PDT, AKDT), HST, AST, NST and the Europe zones always return false.
                if (offset.Hours < -4 && offset.Hours > -10 && !timezone.EndsWith("DT"))
                {
                    // Before 2007, summer time runs from the first Sunday in April up to the last
                    // Sunday in October.
                    if (datetime.Year < 2007)
                    {
                        if (datetime.Month < 4 || datetime.Month > 10)
                            return false;

                        if (datetime.Month == 4)
                        {
                            if (datetime.Day < GetFirstSundayInMonth(datetime))
                                return false;
                        }
                        else if (datetime.Month == 10)
                        {
                            // The changeover day itself counts as standard time, and the time of
                            // day is ignored.
                            if (datetime.Day >= GetLastSundayInMonth(datetime))
                                return false;
                        }
                        return true;
                    }
                    else
                    {
                        // From 2007, summer time runs from the second Sunday in March up to the
                        // first Sunday in November.
                        if (datetime.Month < 3 || datetime.Month > 11)
                            return false;

                        if (datetime.Month == 3)
                        {
                            if (datetime.Day < GetSecondSundayInMonth(datetime))
                                return false;
                        }
                        else if (datetime.Month == 11)
                        {
                            if (datetime.Day >= GetFirstSundayInMonth(datetime))
                                return false;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Calculates the time (in given time format) to the given time zone.
        /// </summary>
        public static DateTime CalculateOffset(DateTime baseTime, string timeZone)
        {
            try
            {
                // Remove actual offset.
                TimeSpan offset = baseTime - baseTime.ToUniversalTime();

                if (TimeOffsets.ContainsKey(timeZone))
                {
                    // Check summer time. This works only with USA time zones ...
                    if (IsDaylightSavingTimeUSA(baseTime, timeZone))
                        baseTime -= new TimeSpan(1, 0, 0);

                    // Set timezone offset to destinationtime.
                    baseTime += offset - TimeOffsets[timeZone];
                }
            }
            catch (Exception)
            {
            }
            // Unknown zone codes return baseTime unchanged.
            return baseTime;
        }

        /// <summary>
        /// Adjusts a UTC/GMT time with the local computer time.
        /// </summary>
        public static DateTime AdjustByLocalTimeOffset(DateTime utcDate)
        {
            try
            {
                // A DateTime of Local kind is returned unchanged by ToLocalTime.
                return utcDate.ToLocalTime();
            }
            catch (Exception)
            {
            }
            return utcDate;
        }
    }
}
