/*
 * A serializable description of one script form element: its caption, name, display order and
 * size, an optional form type, its parameter list, and two byte arrays for design and control
 * customization that this class only stores. The constructor fills in defaults, and the
 * deserialization callback restores the parameter list and form type when the serialized data
 * leaves them null. Code that reads Parameters or FormType right after construction or
 * deserialization therefore finds a list and a value.
 */
using Fenvovia.Libs.Base.Helpers;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Script {
	/// <summary>
	/// Serializable together with IDeserializationCallback, so a formatter that honours the
	/// callback fixes up missing members once the object graph has been rebuilt.
	/// </summary>
	[Serializable()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class poScriptElement : IDeserializationCallback {

		private string m_Caption;
		private string m_Name;
		/// <summary>
		/// Opaque payload: nothing in this class reads or checks its contents.
		/// </summary>
		private byte[] m_Design;
		/// <summary>
		/// A 16-bit value; the parser sorts parameters by their own Order field, not by this one.
		/// </summary>
		private short m_Order;
		private Int32 m_Width;
		private Int32 m_Height;
		/// <summary>
		/// Nullable so that a missing value can be told apart; OnDeserialization replaces null with
		/// InputParameters.
		/// </summary>
		private poScriptFormType? m_FormType;
		private List<poScriptParameter> m_Parameters;
		private byte[] m_ControlsCustomization;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poScriptElement() {
			// Defaults for a new element: an empty parameter list, the input-parameter form type
			// and a 400 by 250 size.
			Parameters = new List<poScriptParameter>();
			FormType = poScriptFormType.InputParameters;
			// The callback does not restore Width and Height, so a deserialized element keeps
			// whatever sizes were stored, including zero.
			this.Width = 400;
			this.Height = 250;
		}

		public string Caption {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Caption; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Caption = value; }
		}

		public string Name {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Name; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Name = value; }
		}

		public byte[] Design {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Design; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Design = value; }
		}

		public System.Int16 Order {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Order; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Order = value; }
		}

		public Int32 Width {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Width; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Width = value; }
		}

		public Int32 Height {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Height; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Height = value; }
		}

		public System.Nullable<poScriptFormType> FormType {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_FormType; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_FormType = value; }
		}

		/// <summary>
		/// The setter accepts null; only the constructor and OnDeserialization put an empty list
		/// back.
		/// </summary>
		public List<poScriptParameter> Parameters {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Parameters; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Parameters = value; }
		}

		public byte[] ControlsCustomization {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_ControlsCustomization; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_ControlsCustomization = value; }
		}

	

		/// <summary>
		/// Implemented explicitly, so it can be called only through the interface. It repairs just
		/// these two members and leaves all others as they were deserialized.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender) {
			if (this.Parameters == null) {
				this.Parameters = new List<poScriptParameter>();
			}
			if (!this.FormType.HasValue) {
				this.FormType = poScriptFormType.InputParameters;
			}
		}
	}
}
