/*
 * Holds one entry describing a process lock as a mutable set of properties, each backed by a
 * private field, with no validation or behavior. Callers create it empty and fill in the
 * properties. Nothing ties the fields together, so Start, End and LastUpdate carry no ordering
 * check, and Perc and Status accept any short value. Because it is marked Serializable,
 * field-based serializers can copy the whole object.
 */
using System;
using Reeb.SqlOM;
using Fenvovia.Libs.Config;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.GlobalResources;
using System.Dynamic;

namespace Fenvovia.Libs.Base.Helpers
{
	/// <summary>
	/// The serialized form is built from the private fields, so their names and types are what a
	/// stored or transported copy depends on, and changing one breaks reading earlier copies.
	/// </summary>
	[Serializable]
	public class poProcessLocksItem
	{
		/// <summary>
		/// ID, ProcessID and UserID are plain strings with no format enforced, and they are null
		/// until set.
		/// </summary>
		string _ID;
		/// <summary>
		/// As with every accessor here, NoInlining stops the JIT from inlining the getter and
		/// setter, so each access stays a separate call.
		/// </summary>
		public string ID { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _ID; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _ID = value; } }

		string _ProcessID;
		public string ProcessID { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _ProcessID; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _ProcessID = value; } }

		string _UserID;
		public string UserID { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _UserID; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _UserID = value; } }

		string _Description;
		public string Description { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Description; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Description = value; } }

		string _Step;
		public string Step { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Step; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Step = value; } }

		/// <summary>
		/// Timeout is a decimal with no unit fixed by this class, and it is 0 when not set.
		/// </summary>
		decimal _Timeout;
		public decimal Timeout { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Timeout; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Timeout = value; } }

		DateTime _Start;
		public DateTime Start { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Start; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Start = value; } }

		/// <summary>
		/// Start, End and LastUpdate are non-nullable, so an unset one reads as DateTime.MinValue,
		/// and a caller can only tell an unset value apart by comparing it with DateTime.MinValue.
		/// </summary>
		DateTime _End;
		public DateTime End { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _End; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _End = value; } }

		DateTime _LastUpdate;
		public DateTime LastUpdate { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _LastUpdate; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _LastUpdate = value; } }

		string _Kind;
		public string Kind { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Kind; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Kind = value; } }

		short _Status;
		public short Status { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Status; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Status = value; } }

		/// <summary>
		/// Perc is a short, so any value from -32768 to 32767 is accepted, and no narrower range is
		/// enforced here.
		/// </summary>
		short _Perc;
		public short Perc { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Perc; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Perc = value; } }

		/// <summary>
		/// Leaves all fields at their defaults, so every value comes from later property sets.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public poProcessLocksItem() { }
	}
}
