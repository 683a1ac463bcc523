/*
 * Describes which Vat percent set to use, chosen from five enum options, plus a custom percent
 * list and a flag. All three are read from JSON through the private constructor.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
	public sealed class VatSetFactoryConfigurationModel
	{
		/// <summary>
		/// Members take the implicit values 0 to 4 in declaration order, so JSON that stores
		/// numbers depends on this order. pt_AllVat is what a missing key gives.
		/// </summary>
		public enum eVatSetPercentType
		{
			pt_AllVat,
			pt_BaseOnly,
			pt_ReductedOnly,
			pt_ZeroOnly,
			pt_Custom,
		}
		
		private VatSetFactoryConfigurationModel.eVatSetPercentType _vatPercentType;
		private List<double> _customVatPercents;
		private bool _customIsIsland;

		public VatSetFactoryConfigurationModel.eVatSetPercentType Flag_VatPercentType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._vatPercentType;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._vatPercentType = value;
		}
		public List<double> CustomVatPercents
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._customVatPercents;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._customVatPercents = value;
		}
		public bool CustomIsIsland
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._customIsIsland;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._customIsIsland = value;
		}

		[JsonConstructor]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private VatSetFactoryConfigurationModel(VatSetFactoryConfigurationModel.eVatSetPercentType flag_VatPercentType, List<double> customVatPercents, bool customIsIsland)
		{
			this.Flag_VatPercentType = flag_VatPercentType;
			// The list reference is stored as passed, not copied. It is null if the JSON has no
			// "customVatPercents" key.
			this.CustomVatPercents = customVatPercents;
			this.CustomIsIsland = customIsIsland;
		}
	}
}
