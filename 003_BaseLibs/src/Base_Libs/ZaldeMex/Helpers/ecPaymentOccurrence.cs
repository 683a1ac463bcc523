/*
 * Describes a recurring payment schedule in five numbers: kind, count, day of week, week number
 * and day number. The setters keep the week-based fields and the day number apart, so setting one
 * clears the other. ToString writes the five values as a semicolon-separated string, and
 * CreateFromString reads that format back. Clone copies the values into a new instance. CompareTo
 * reports only whether two instances are equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base;
using EvriVex.Libs.Base.Helpers;

namespace ZaldeMex.Libs.Base.Helpers
{
	[Serializable]
	public class ecPaymentOccurrence : ICloneable, IComparable<ecPaymentOccurrence>
	{
		#region Properties
		acPaymentOccurrenceKind _kind;
		public acPaymentOccurrenceKind Kind
		{
			get { return _kind; }
			// Switching to Days clears all weekday, week and day positions.
			set { _kind = value; if (value == acPaymentOccurrenceKind.Days) { DayOfWeek = acPaymentOccurrenceDayOfWeek.None; WeekNo = 0; DayNo = 0; } }
		}

		short _number;
		public short Number
		{
			get { return _number; }
			set { _number = value; }
		}

		acPaymentOccurrenceDayOfWeek _dayofweek;
		public acPaymentOccurrenceDayOfWeek DayOfWeek
		{
			get { return _dayofweek; }
			// A real weekday excludes a fixed day number.
			set { _dayofweek = value; if (value != acPaymentOccurrenceDayOfWeek.None) DayNo = 0; }
		}

		short _weekno;
		public short WeekNo
		{
			get { return _weekno; }
			// A nonzero week number excludes a fixed day number.
			set { _weekno = value; if (value != 0) DayNo = 0; }
		}

		short _dayno;
		public short DayNo
		{
			get { return _dayno; }
			// A nonzero day number clears the week number and weekday, so only one positioning
			// style survives.
			set { _dayno = value; if (value != 0) { WeekNo = 0; DayOfWeek = acPaymentOccurrenceDayOfWeek.None; } }
		}


		#endregion Properties

		#region CTor

		[System.Diagnostics.DebuggerNonUserCode()]
		public ecPaymentOccurrence()
		{
			Kind = acPaymentOccurrenceKind.Days;
			Number = 0;
			DayOfWeek = acPaymentOccurrenceDayOfWeek.None;
			WeekNo = 0;
			DayNo = 0;
		}

		#endregion CTor

		#region Methods

		[System.Diagnostics.DebuggerNonUserCode()]
		public override string ToString()
		{
			List<string> listValues = new List<string>();
			listValues.Add(Convert.ToInt16(Kind).ToString());
			listValues.Add(Number.ToString());
			listValues.Add(Convert.ToInt16(DayOfWeek).ToString());
			listValues.Add(WeekNo.ToString());
			listValues.Add(DayNo.ToString());

			// Example: Number 30 with zero week and day gives "<kind>;30;<weekday>;0;0", with the
			// enums written as their numeric values.
			return string.Join(';'.ToString(), listValues);
		}

		[System.Diagnostics.DebuggerNonUserCode()]
		public static ecPaymentOccurrence CreateFromString(string sOccerence)
		{
			ecPaymentOccurrence occ = null;
			if (string.IsNullOrWhiteSpace(sOccerence))
				return occ;

			List<string> listOfValue = sOccerence.Split(new char[] { ';' }).ToList();
			// The string must have exactly five parts, or null is returned.
			if (listOfValue.Count != 5)
				return occ;

			foreach (string val in listOfValue)
			{
				if (string.IsNullOrWhiteSpace(val))
					return occ;
			}
			occ = new ecPaymentOccurrence();
			short sVal;

			// A part that fails to parse keeps the constructor default. Because the values are
			// assigned in order, a nonzero day number clears any week and weekday read before it.
			if (short.TryParse(listOfValue[0], out sVal))
				occ.Kind = (acPaymentOccurrenceKind)sVal;
            if (short.TryParse(listOfValue[1], out sVal))
                occ.Number = sVal;
            if (short.TryParse(listOfValue[2], out sVal))
                occ.DayOfWeek = (acPaymentOccurrenceDayOfWeek)sVal;
            if (short.TryParse(listOfValue[3], out sVal))
                occ.WeekNo = sVal;
            if (short.TryParse(listOfValue[4], out sVal))
                occ.DayNo = sVal;
		
			return occ;
		}
		#endregion Methods
		#region ICloneable Membri di

		[System.Diagnostics.DebuggerNonUserCode()]
		public object Clone()
		{
			ecPaymentOccurrence newOcc = new ecPaymentOccurrence();
			newOcc.Kind = Kind;
			newOcc.Number = Number;
			// The setters keep these fields exclusive, so the assignment order does not lose
			// values.
			newOcc.WeekNo = WeekNo;
			newOcc.DayNo = DayNo;
			newOcc.DayOfWeek = DayOfWeek;

			return newOcc;
		}

		#endregion

		#region IComparable<ecPaymentOccurrence> Membri di

		[System.Diagnostics.DebuggerNonUserCode()]
		public int CompareTo(ecPaymentOccurrence other)
		{
			bool bRes = false;
			if (other != null)
			{
				bRes = (other.Kind == Kind && other.Number == Number && other.WeekNo == WeekNo && other.DayNo == DayNo && other.DayOfWeek == DayOfWeek);
			}
			if (bRes)
				return 0;

			// Any difference returns -1, and so does null, so this reports equality but gives no
			// ordering for sorting.
			return -1;
		}

		#endregion
	}
}
