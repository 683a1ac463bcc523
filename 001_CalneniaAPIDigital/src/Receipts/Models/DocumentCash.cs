/*
 * Holds the cash type detected for a document together with its probability score. It is built
 * from JSON through the private constructor and rendered as text by ToString.
 */
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
	public sealed class DocumentCash
	{
		private eDocumentCash _cashType;
		private double _probability;

		public eDocumentCash CashType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._cashType;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._cashType = value;
		}
		
		public double Probability
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._probability;
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set => this._probability = value;
		}
		
		/// <summary>
		/// A missing "cashType" key yields the enum's zero value. Newtonsoft.Json accepts the enum
		/// either as its number or as its name.
		/// </summary>
		[JsonConstructor]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DocumentCash(eDocumentCash cashType, double probability)
		{
			this.CashType = cashType;
			this.Probability = probability;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			var sb = new StringBuilder();
			
			sb.Append("(cash type: "); 
			sb.Append(this.CashType.ToString());
			sb.Append(", prob: ");
			sb.Append(this.Probability);
			sb.Append(")`");

			return sb.ToString();
		}
	}
}
