using System;

namespace Fenvovia.Libs.Base.DataObjects
{
	public partial class poDataObjectsStorage
	{
		bool _dirty;

		[NonSerialized]
		internal int IsInitializing;

		[NonSerialized]
		internal int DisableEvents;

		/// <summary>
		/// The views end no new item while a merge runs
		/// </summary>
		internal int mnSuspendEndNew
		{
			get { return MergeDepth; }
		}

		/// <summary>
		/// Root collection of this storage
		/// </summary>
		internal poDataObjectsCollection DataObjects
		{
			get { return OwnerCollection; }
			set { OwnerCollection = value; }
		}

		internal bool Dirty
		{
			get { return _dirty; }
			set { _dirty = value; }
		}
	}
}
