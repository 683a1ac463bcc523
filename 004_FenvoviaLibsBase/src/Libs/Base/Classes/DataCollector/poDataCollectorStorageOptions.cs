/*
 * Keeps the run options of a data collector as serializable values and repairs them after
 * deserialization. The constructor sets the starting values, and OnDeserialization fills in
 * ComplexMode, LimitData and ViewerKind when the stored data left them null.
 */
using
 System;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.DataCollector
{
	[Serializable]
	public class poDataCollectorStorageOptions :IDeserializationCallback
	{
		private short _runAsynchronous;
		private int? _complexMode;
		private short? _limitData;
		private poViewerKindEnum? _viewerKind;

		/// <summary>
		/// LimitData is not set here, so a newly built instance reports null for it, while
		/// OnDeserialization turns a missing value into 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poDataCollectorStorageOptions()
		  : base()
		{
			this.RunAsynchronous = (short) 1;
			this.ComplexMode = new int?(0);
			this.ViewerKind = new poViewerKindEnum?(poViewerKindEnum.Unknown);
		}

		public short RunAsynchronous
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._runAsynchronous;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._runAsynchronous = value;
			}
		}

		public int? ComplexMode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._complexMode;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._complexMode = value;
			}
		}

		public short? LimitData
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._limitData;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._limitData = value;
			}
		}

		public poViewerKindEnum? ViewerKind
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._viewerKind;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._viewerKind = value;
			}
		}

		/// <summary>
		/// Runs once the object has been deserialized and replaces only null values, so values that
		/// came from the stored data are kept. For example, a stored ComplexMode of 2 stays 2.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (!this.ComplexMode.HasValue)
				this.ComplexMode = new int?(0);
			if (!this.LimitData.HasValue)
				this.LimitData = new short?((short) 0);
			// The early return ends the method once ViewerKind has a value, so any default added
			// below this line would only be applied when ViewerKind was null.
			if (this.ViewerKind.HasValue)
				return;
			this.ViewerKind = new poViewerKindEnum?(poViewerKindEnum.Unknown);
		}
	}
}
