/*
 * Carries a set of numeric weighting factors and one flag, filled from JSON through the private
 * constructor. The type only holds these values and does no calculation with them.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
	public sealed class TinConfigurationModel
	{
		private double _baseFactor;
		private double _rareTinFactor;
		private double _tinWordFoundFactor;
		private double _dbNumberValidationFactor;
		private double _algorithmValidationFactor;
		private double _producedTinFactor;
		/// <summary>
		/// Defaults to false when the JSON has no "customIsMultiTin" key.
		/// </summary>
		private bool _customIsMultiTin;

		public double BaseFactor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._baseFactor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._baseFactor = value;
		}
		/// <summary>
		/// The JSON key is "rareTINFactor" in any casing. "rareTinFactor" also matches, since only
		/// case differs.
		/// </summary>
		public double RareTINFactor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._rareTinFactor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._rareTinFactor = value;
		}
		public double TinWordFoundFactor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._tinWordFoundFactor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._tinWordFoundFactor = value;
		}
		/// <summary>
		/// The Case_ prefix is part of the property name, so serialized output writes keys such as
		/// "Case_DbNumberValidationFactor". The constructor parameter case_DbNumberValidationFactor
		/// reads them back because Newtonsoft.Json ignores case when matching.
		/// </summary>
		public double Case_DbNumberValidationFactor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._dbNumberValidationFactor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._dbNumberValidationFactor = value;
		}
		public double Case_AlgorithmValidationFactor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._algorithmValidationFactor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._algorithmValidationFactor = value;
		}
		public double Case_ProducedTINFactor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._producedTinFactor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._producedTinFactor = value;
		}
		public bool CustomIsMultiTin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._customIsMultiTin;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._customIsMultiTin = value;
		}

		/// <summary>
		/// Each parameter name must match a JSON key apart from case. A renamed parameter silently
		/// receives 0 or false instead of the stored value. No range check is made, so zero or
		/// negative factors are kept as given.
		/// </summary>
		[JsonConstructor]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TinConfigurationModel(
			double baseFactor,
			double rareTINFactor,
			double tinWordFoundFactor,
			double case_DbNumberValidationFactor,
			double case_AlgorithmValidationFactor,
			double case_ProducedTINFactor,
			bool customIsMultiTin)
		{
			this.BaseFactor = baseFactor;
			this.RareTINFactor = rareTINFactor;
			this.TinWordFoundFactor = tinWordFoundFactor;
			this.Case_DbNumberValidationFactor = case_DbNumberValidationFactor;
			this.Case_AlgorithmValidationFactor = case_AlgorithmValidationFactor;
			this.Case_ProducedTINFactor = case_ProducedTINFactor;
			this.CustomIsMultiTin = customIsMultiTin;
		}
	}
}
