/*
 * Holds a scanner device's identifier, name and description; a default instance leaves all three
 * null.
 */
namespace Calnenia.API.Digital.Models
{
	public struct ScannerDeviceItem
	{
		public string DeviceID;
		public string Name;
		public string Description;
	}
}
