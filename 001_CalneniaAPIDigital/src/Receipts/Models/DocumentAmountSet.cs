/*
 * Holds one set of amounts read from a document (Net, VatPercent, VatAmount and Total) with a
 * probability score, and formats them as text. Instances are built by JSON deserialization through
 * the private constructor. After that, callers can overwrite the four amounts, while Probability
 * keeps the value it was read with.
 */
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
	public sealed class DocumentAmountSet
	{
		private double _net;
		private double _vatPercent;
		private double _vatAmount;
		private double _total;
		/// <summary>
		/// Settable only inside the class, so after construction it keeps the value read from JSON.
		/// </summary>
		private double _probability;

		public double Net
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._net;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._net = value;
		}
		public double VatPercent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._vatPercent;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._vatPercent = value;
		}
		public double VatAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._vatAmount;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._vatAmount = value;
		}
		public double Total
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._total;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._total = value;
		}
		public double Probability
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._probability;
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set => this._probability = value;
		}
		
		/// <summary>
		/// Newtonsoft.Json matches these parameter names to JSON keys ignoring case, so "vatAmount"
		/// or "VatAmount" fills vatAmount, and a missing key passes 0. Nothing here checks that
		/// Total equals Net plus VatAmount.
		/// </summary>
		[JsonConstructor]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DocumentAmountSet(double net, double vatPercent, double vatAmount, double total, double probability)
		{
			this.Net = net;
			this.VatPercent = vatPercent;
			this.VatAmount = vatAmount;
			this.Total = total;
			this.Probability = probability;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Numbers are formatted with the current culture, so a Net of 10.5 prints as "10,5"
			// under a German culture.
			var sb = new StringBuilder();
			
			sb.Append("(net: "); 
			sb.Append(this.Net.ToString());
			sb.Append(", vat amount: "); 
			sb.Append(this.VatAmount.ToString());
			sb.Append(", vat percent:"); 
			sb.Append(this.VatPercent.ToString());
			sb.Append(")"); 
			sb.Append(" => "); 
			sb.Append(this.Total.ToString());
			sb.Append(", prob: ");
			sb.Append(this.Probability);
			sb.Append(")`");

			return sb.ToString();
		}
	}
}
