/*
 * Serializable record describing one file held in external storage: its identifier, byte size,
 * kind, storage name and keys, original name and directory, owning user and optional creation
 * time.
 */
using System;


namespace Fenvovia.Libs.Base.ExternalStorage
{
	[Serializable]
	public class poExternalStorageFileInfo
	{
		public string ID															{ get; set; }
		public long Size															{ get; set; }
		/// <summary>
		/// Derived, not stored: integer division by 1000 truncates, so 1999 bytes gives 1 and 0
		/// gives 0.
		/// </summary>
		public long SizeKB
		{
			get {return ((Size != 0) ? Size / 1000 : 0);}
		}
		public short Kind															{ get; set; }
		public string StorageFileName												{ get; set; }
		public string StorageKey													{ get; set; }
		public string StorageSubKey													{ get; set; }
		public string OriginalFileName												{ get; set; }
		public string OriginalDirectory												{ get; set; }
		public string UserID														{ get; set; }
		public DateTime? Created													{ get; set; }
	}
}
