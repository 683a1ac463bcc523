/*
 * Holds a document date stored as Unix seconds, plus a probability score. ToDate converts the
 * seconds to a DateTime, and ToString builds its text from that result. Any non-positive value is
 * treated as no date.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using UnixTime;

namespace Calnenia.API.Digital.Models
{
	public sealed class DocumentDate
	{
		private long _date;
		private double _probability;

		public long Date
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._date;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._date = value;
		}

		public double Probability
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._probability;
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set => this._probability = value;
		}
		
		[JsonConstructor]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DocumentDate(long date, double probability)
		{
			this.Date = date;
			this.Probability = probability;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			var date = this.ToDate();

			// With no date the whole text is empty, so the probability is not shown either.
			if (date == default(DateTime))
			{
				return string.Empty;
			}

			var sb = new StringBuilder();
			
			sb.Append("(date: "); 
			sb.Append(date.ToShortDateString());
			sb.Append(", prob: ");
			sb.Append(this.Probability);
			sb.Append(")`");

			return sb.ToString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime ToDate()
		{
			// Zero (which is also what a missing JSON key gives) and negative values both map to
			// default(DateTime), the sentinel that ToString checks for.
			if (this.Date <= 0)
			{
				return default(DateTime);
			}
			
			return UnixTimeConverter.FromUnixSeconds(this.Date);
		}
	}
}
