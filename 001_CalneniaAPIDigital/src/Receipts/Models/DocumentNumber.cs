/*
 * Holds a document number with an optional date in Unix seconds and a probability score. ToDate
 * applies the same rule as DocumentDate, mapping non-positive seconds to default(DateTime).
 * ToString shows a missing date as the word null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using UnixTime;

namespace Calnenia.API.Digital.Models
{
	public sealed class DocumentNumber
	{
		private long _date;
		private string _number;
		private double _probability;

		public long Date
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._date;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._date = value;
		}

		/// <summary>
		/// The public setter lets callers replace the number read from JSON. Date can also be
		/// changed, but Probability cannot.
		/// </summary>
		public string Number
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._number;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._number = value;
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
		private DocumentNumber(long date, string number, double probability)
		{
			this.Date = date;
			this.Number = number;
			this.Probability = probability;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			var date = this.ToDate();
			
			var sb = new StringBuilder();
			
			sb.Append("(number: "); 
			// A null Number appends nothing, leaving "(number: , date: ...".
			sb.Append(this.Number);
			sb.Append(", date: "); 
			// Unlike DocumentDate, a missing date does not blank the output; the number and
			// probability still print.
			sb.Append(date != default(DateTime) ? date.ToShortDateString() : "null");
			sb.Append(", prob: ");
			sb.Append(this.Probability);
			sb.Append(")`");

			return sb.ToString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime ToDate()
		{
			if (this.Date <= 0)
			{
				return default(DateTime);
			}
			
			return UnixTimeConverter.FromUnixSeconds(this.Date);
		}
	}
}
