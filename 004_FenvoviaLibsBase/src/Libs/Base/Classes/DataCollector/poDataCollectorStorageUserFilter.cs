/*
 * Extends a filter model item with a display order and a UseApplProvider flag, and manages a
 * lookup filter definition kept in the inherited Flags dictionary under
 * poFilterItemFlags.IsUserLookUp. GetLookupFilterDefinition and SetLookupFilterDefinition read and
 * write that one entry. Copy uses both to give a cloned filter its own cloned definition, and
 * OnDeserialization turns UseApplProvider on for lookup-type controls when the stored data left it
 * unset.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Schema;
using System;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.DataCollector
{
	[Serializable]
	public class poDataCollectorStorageUserFilter : poDataCollectorFilterModelItem, IDeserializationCallback
	{
		private short _order;
		private short? _useApplProvider;

		public short Order
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._order;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._order = value;
			}
		}

		public short? UseApplProvider
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._useApplProvider;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._useApplProvider = value;
			}
		}

		/// <summary>
		/// Sets UseApplProvider to 1 only when it is unset and ControlType is LookUpEdit,
		/// LookUpMaster or LookUpTreeEdit. A stored value is kept, and any other control type
		/// leaves an unset value as it is.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (!poSys.IsNull((object) this.UseApplProvider) || this.ControlType != poDbTableInfoControlType.LookUpEdit && this.ControlType != poDbTableInfoControlType.LookUpMaster && this.ControlType != poDbTableInfoControlType.LookUpTreeEdit)
				return;
			this.UseApplProvider = new short?((short) 1);
		}

		/// <summary>
		/// The whole filter is cloned first. Then the lookup definition read from the clone is
		/// cloned again on its own and written back into the clone's Flags, so the copy holds a
		/// definition produced by a separate clone call. A filter without a definition is returned
		/// just as cloned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poDataCollectorStorageUserFilter Copy()
		{
			poDataCollectorStorageUserFilter filter = poSys.CloneObject<poDataCollectorStorageUserFilter>(this);
			poCustomReportLookupFilterDefinition def = filter.GetLookupFilterDefinition();
			if (def != null)
			{
				poCustomReportLookupFilterDefinition userDef = poSys.CloneObject<poCustomReportLookupFilterDefinition>(def);
				filter.SetLookupFilterDefinition(userDef);
			}
			return filter;
		}

		/// <summary>
		/// Returns null when the key is absent, when its value is null, or when the value is of
		/// another type, because the as cast turns a mismatched value into null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poCustomReportLookupFilterDefinition GetLookupFilterDefinition()
		{
			poCustomReportLookupFilterDefinition retVal = null;
			if (this.Flags.ContainsKey((Enum) poFilterItemFlags.IsUserLookUp) && !poSys.IsNull(this.Flags[(Enum) poFilterItemFlags.IsUserLookUp]))
				retVal = this.Flags[(Enum) poFilterItemFlags.IsUserLookUp] as poCustomReportLookupFilterDefinition;
			return retVal;
		}

		/// <summary>
		/// Passing null removes the entry and does nothing if it was never there. Any other
		/// definition is added or overwrites the current one, so the key holds at most one
		/// definition.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetLookupFilterDefinition(poCustomReportLookupFilterDefinition userDef)
		{
			if (poSys.IsNull((object) userDef))
			{
				if (!this.Flags.ContainsKey((Enum) poFilterItemFlags.IsUserLookUp))
					return;
				this.Flags.Remove((Enum) poFilterItemFlags.IsUserLookUp);
			}
			else if (!this.Flags.ContainsKey((Enum) poFilterItemFlags.IsUserLookUp))
				this.Flags.Add((Enum) poFilterItemFlags.IsUserLookUp, (object) userDef);
			else
				this.Flags[(Enum) poFilterItemFlags.IsUserLookUp] = (object) userDef;
		}

		/// <summary>
		/// Adds no setup of its own, so Order starts at 0 and UseApplProvider stays null until set
		/// or until OnDeserialization fills it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poDataCollectorStorageUserFilter()
		  : base()
		{
		}
	}
}
