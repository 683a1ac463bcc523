using System;
using System.Globalization;
namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Date extentions
    /// </summary>
    public static class poDateTime_Extensions
    {
        /// <summary>
        /// Begin of year fot current date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static System.DateTime BeginOfYear(this System.DateTime date)
        {
            return new System.DateTime(date.Year, 1, 1);
        }
        /// <summary>
        /// End of year fot current date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static System.DateTime EndOfYear(this System.DateTime date)
        {
            return new System.DateTime(date.Year, 12, 31);
        }
        /// <summary>
        /// Half of year from current date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static System.DateTime HalfOfYear(this System.DateTime date)
        {
            return new System.DateTime(date.Year, 6, 30);
        }
        /// <summary>
        /// Begin of month fot current date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static System.DateTime BeginOfMonth(this System.DateTime date)
        {
            return new System.DateTime(date.Year, date.Month, 1);
        }
        /// <summary>
        /// End of month fot current date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static System.DateTime EndOfMonth(this System.DateTime date)
        {
            DateTime dateMax = date.EndOfYear().AddMonths(-(12 - date.Month));
            return new System.DateTime(date.Year, date.Month, dateMax.Day);
        }
        /// <summary>
        /// Return number of quarter for current date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static int GetQuarter(this System.DateTime date)
        {
            return ((date.Month - 1) / 3) + 1;
        }
        /// <summary>
        /// Begin of quater from current date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static System.DateTime BeginOfQuarter(this System.DateTime date)
        {
            int quarter = date.GetQuarter();
            return new System.DateTime(date.Year, ((quarter - 1) * 3) + 1, 1);
        }
        /// <summary>
        /// End of quater from current date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static System.DateTime EndOfQuarter(this System.DateTime date)
        {
            int quarter = date.GetQuarter();
            return new DateTime(date.Year, 3 * quarter, 1).EndOfMonth();

        }
        /// <summary>
        /// To get the name of month.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns>Name of month</returns>
        public static string ToMonthName(this System.DateTime dateTime)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(dateTime.Month);
        }
        /// <summary>
        /// Get week number
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static int GetWeek(this System.DateTime dateTime)
        {
            DateTimeFormatInfo info = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            return info.Calendar.GetWeekOfYear(dateTime, info.CalendarWeekRule, info.FirstDayOfWeek);
        }
        /// <summary>
        /// Easter of orthodox church
        /// </summary>
        /// <param name="date"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DateTime GetOrthodoxEaster(this System.DateTime date, int year)
        {
            int r1_9 = year % 19;
            int r1_7 = year % 7;
            int r1_4 = year % 4;
            int ra = (19 * r1_9 + 16) % 30;
            int rb = (2 * r1_4 + 4 * r1_7 + 6 * ra) % 7;
            int r = ((19 * r1_9 + 16) % 30) + rb + 3;
            int rMonth = (r > 30) ? 5 : 4;
            int rDay = (r > 30) ? (r - 30) : r;
            return new DateTime(year, rMonth, rDay);
        }
        /// <summary>
        /// Easter of catholic church
        /// </summary>
        /// <param name="date"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DateTime GetCatholicEaster(this System.DateTime date, int year)
        {
            int month = 3;
            int gold = (year % 19) + 1;
            int century = (year / 100) + 1;
            int tmp = ((3 * century) / 4) - 12;
            int sol = ((8 * century + 5) / 25) - 5;
            int x = ((5 * year) / 4) - tmp - 10;              /* Sunday */
            int epact = ( (11 * gold + 20 + sol- tmp) % 30);
            if (epact == 24)
                epact++;
            if ((epact == 25) && gold > 11 )
                epact++;
            int fullMoon =44 - epact;                   /* Astronimical March! */
            if (fullMoon < 21)
                fullMoon += 30;
            int diff = 7 - (x + fullMoon) % 7;
            int day = fullMoon + diff;                 /* Correct date of full moon */
            /* Test if too far away and fix if necessary*/
            if (day > 31)/* March has only 31 days*/
            {
                day -= 31;     /* April! */
                month = 4;
            }
            return new DateTime(year, month, day);
        }

    }
}
