/*
 * Holds the values of one phone record as a mutable object, with a private field behind each
 * public property and no checks, conversion or logic of its own. Callers build it with the empty
 * constructor and then set whatever properties they have, and anything left unset keeps its type
 * default. Because it is marked Serializable, field-based serializers can copy the whole object.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using Fenvovia.Libs.GlobalResources;
using Fenvovia.Libs.Config;
using System.ServiceModel.Channels;
using Newtonsoft.Json.Linq;
using Reeb.SqlOM;
using System.Web.SessionState;

namespace Fenvovia.Libs.Base.Helpers
{
	/// <summary>
	/// Field-based serialization writes the private backing fields, so renaming a field such as
	/// _LineNo changes the stored shape, and older data would no longer map onto it.
	/// </summary>
	[Serializable]
	public class poPhoneRecordInfo
	{
		int _LineNo;
		/// <summary>
		/// Every accessor is marked NoInlining, which keeps it as a real call that the JIT does not
		/// fold into the caller, so a new property matches the rest only if it carries the same
		/// attribute.
		/// </summary>
		public int LineNo { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _LineNo; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _LineNo = value; } }

		/// <summary>
		/// String fields start as null, not empty, until a caller sets them.
		/// </summary>
		string _ID;
		public string ID { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _ID; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _ID = value; } }

		string _PhoneNumber;
		public string PhoneNumber { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _PhoneNumber; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _PhoneNumber = value; } }

		string _ForwPhoneNumber;
		public string ForwPhoneNumber { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _ForwPhoneNumber; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _ForwPhoneNumber = value; } }

		long _RefNumber;
		public long RefNumber { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _RefNumber; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _RefNumber = value; } }

		short _Action;
		public short Action { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Action; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Action = value; } }

		decimal _Duration;
		public decimal Duration { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Duration; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Duration = value; } }

		/// <summary>
		/// Unset, this reads as DateTime.MinValue rather than null, since DateTime is a value type
		/// here.
		/// </summary>
		DateTime _CreateDate;
		public DateTime CreateDate { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _CreateDate; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _CreateDate = value; } }

		/// <summary>
		/// Type and Status are nullable, so null marks a value never set and stays distinct from 0,
		/// whereas the plain short Action reads 0 when unset.
		/// </summary>
		short? _Type;
		public short? Type { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Type; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Type = value; } }

		short? _Status;
		public short? Status { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _Status; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _Status = value; } }

		/// <summary>
		/// Sets nothing, leaving every field at its default.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public poPhoneRecordInfo() { }
	}
}
