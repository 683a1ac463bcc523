/*
 * Wraps System.DateTime operations as instance routines: shifting a date by a count of units,
 * measuring the gap between two dates in a chosen unit, reading single components, and checking a
 * date against the local clock. The class holds no fields of its own, so each routine works only
 * on its arguments or on DateTime.Now, and routines can be called in any order. Results come back
 * as fresh DateTime, TimeSpan or integer values, and inputs are never changed.
 */
namespace Fenvovia.Libs.Base.Script.ExpressionRoutines
{
	using System;
	using System.Runtime.CompilerServices;
	using Fenvovia.Libs.Base.Script.Engine;

	public class scDateTime : scScriptObject
	{
		/// <summary>
		/// Passes the name straight to the scScriptObject base constructor and adds no setup of its
		/// own.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public scDateTime(String variable) : base(variable)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime AddDays(DateTime date, Int32 days)
		{
			// A negative count moves backwards. DateTime.AddDays throws
			// ArgumentOutOfRangeException when the result would fall outside DateTime's range, and
			// the other Add routines do the same.
			DateTime returnvalue = date.AddDays(days);

			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime AddHours(DateTime date, Int32 hours)
		{
			DateTime returnvalue = date.AddHours(hours);

			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime AddMilliSeconds(DateTime date, Int32 mills)
		{
			DateTime returnvalue = date.AddMilliseconds(mills);

			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime AddMinutes(DateTime date, Int32 minutes)
		{
			DateTime returnvalue = date.AddMinutes(minutes);

			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime AddMonths(DateTime date, Int32 months)
		{
			// AddMonths keeps the time of day and clamps the day to the target month's length, so
			// 31 January plus 1 gives 28 February, or 29 in a leap year.
			DateTime returnvalue = date.AddMonths(months);

			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime AddSeconds(DateTime date, Int32 seconds)
		{
			DateTime returnvalue = date.AddSeconds(seconds);
			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime AddTicks(DateTime date, Int32 ticks)
		{
			// The Int32 ticks widens to a long, so one call moves at most about 214.7 seconds
			// either way (2,147,483,647 ticks of 100 ns).
			DateTime returnvalue = date.AddTicks(ticks);
			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime AddTimeSpan(DateTime date, Int32 timespan)
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime AddYears(DateTime date, Int32 years)
		{
			// AddYears turns 29 February into 28 February when the target year is not a leap year.
			DateTime returnvalue = date.AddYears(years);

			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 DateDiffDay(DateTime start, DateTime end)
		{
			// Subtraction works on raw ticks and ignores the Kind of either value, so local and
			// UTC inputs are not reconciled, and an end before start gives a negative span.
			TimeSpan diff = end - start;
			// Convert.ToInt32 rounds to the nearest whole number with ties to even rather than
			// truncating: 36 hours is 1.5 days and gives 2, while 2.5 days also gives 2. It throws
			// OverflowException beyond Int32 range.
			var returnvalue = Convert.ToInt32(diff.TotalDays);
			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 DateDiffHour(DateTime start, DateTime end)
		{
			TimeSpan diff = end - start;
			// Uses the same rounding as DateDiffDay, so 90 minutes is 1.5 hours and becomes 2.
			var returnvalue = Convert.ToInt32(diff.TotalHours);
			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int64 DateDiffMilliSecond(DateTime start, DateTime end)
		{
			TimeSpan diff = end - start;
			// Returns Int64 because about 24.8 days of difference already reaches Int32.MaxValue
			// in milliseconds.
			var returnvalue = Convert.ToInt64(diff.TotalMilliseconds);
			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 DateDiffMinute(DateTime start, DateTime end)
		{
			TimeSpan diff = end - start;
			var returnvalue = Convert.ToInt32(diff.TotalMinutes);
			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 DateDiffMonth(DateTime start, DateTime end)
		{
			// Counts calendar-month boundaries and ignores day and time, so 31 January to 1
			// February gives 1, while 1 January to 31 January gives 0.
			int monthDiff = (((end.Year - start.Year) * 12) + end.Month) - start.Month;
			return monthDiff;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 DateDiffSecond(DateTime start, DateTime end)
		{
			TimeSpan diff = end - start;
			// Seconds pass Int32 range after about 68 years of difference, and at that point
			// Convert throws OverflowException.
			var returnvalue = Convert.ToInt32(diff.TotalSeconds);
			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int64 DateDiffTick(DateTime start, DateTime end)
		{
			// Gives the exact tick difference, with no rounding and no Kind adjustment.
			Int64 diff = end.Ticks - start.Ticks;
			var returnvalue = diff;
			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 DateDiffYear(DateTime start, DateTime end)
		{
			// Counts year boundaries only, so 31 December to 1 January of the next year gives 1.
			return end.Year - start.Year;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime GetDate(DateTime date)
		{
			// Keeps the Kind and sets the time to midnight.
			return date.Date;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetDay(DateTime date)
		{
			return date.Day;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int16 GetDayOfWeek(DateTime date)
		{
			// The DayOfWeek enum casts to 0 for Sunday through 6 for Saturday.
			return (Int16)date.DayOfWeek;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetDayOfYear(DateTime date)
		{
			return date.DayOfYear;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetHour(DateTime date)
		{
			return date.Hour;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetMilliSecond(DateTime date)
		{
			return date.Millisecond;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetMinute(DateTime date)
		{
			return date.Minute;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetMonth(DateTime date)
		{
			return date.Month;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetSecond(DateTime date)
		{
			return date.Second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TimeSpan GetTimeOfDay(DateTime date)
		{
			return date.TimeOfDay;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetYear(DateTime date)
		{
			return date.Year;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean IsThisMonth(DateTime date)
		{
			// Reads the clock once so that Month and Year come from the same instant, since two
			// separate reads could straddle a month end. Comparing Year as well makes the same
			// month of another year return false.
			DateTime now = DateTime.Now;
			if (date.Month == now.Month && date.Year == now.Year)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean IsThisWeek(DateTime date)
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean IsThisYear(DateTime date)
		{
			// Compares against the local year from DateTime.Now, whatever the Kind of date.
			if (date.Year == DateTime.Now.Year)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeDayAfterTomorrow()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeLastWeek()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeNextMonth()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeNextWeek()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeNextYear()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeNow()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeThisMonth()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeThisWeek()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeThisYear()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeToday()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeTomorrow()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeTwoWeeksAway()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime LocalDateTimeYesterday()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime Now()
		{
			return DateTime.Now;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime Today()
		{
			// Gives the local date at midnight, the same value as DateTime.Today.
			return DateTime.Now.Date;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime UtcNow()
		{
			throw new NotImplementedException("This Routine is not implemented yet!");
		}
	}
}
