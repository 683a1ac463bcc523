/*
 * Stores three numeric settings, a base factor and two limits on searchable lines. They are read
 * from JSON through the private constructor and can be changed afterwards through public setters.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
	public sealed class TypeConfigurationModel
	{
		private double _baseFactor;
		private double _searchableLinesPercent;
		private double _searchableLinesMinimum;

		public double BaseFactor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._baseFactor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._baseFactor = value;
		}
		public double SearchableLinesPercent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._searchableLinesPercent;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._searchableLinesPercent = value;
		}
		/// <summary>
		/// Kept as a double, so a JSON value such as 3.5 is stored unrounded.
		/// </summary>
		public double SearchableLinesMinimum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._searchableLinesMinimum;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._searchableLinesMinimum = value;
		}

		/// <summary>
		/// Keys missing from the JSON arrive as 0, and nothing here rejects them.
		/// </summary>
		[JsonConstructor]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TypeConfigurationModel(double baseFactor, double searchableLinesPercent, double searchableLinesMinimum)
		{
			this.BaseFactor = baseFactor;
			this.SearchableLinesPercent = searchableLinesPercent;
			this.SearchableLinesMinimum = searchableLinesMinimum;
		}
	}
}
