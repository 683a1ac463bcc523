/*
 * Lists thumbnail quality choices; an unset value defaults to Small, the zero member.
 */
namespace Calnenia.API.Digital
{
	public enum eDigitalThumbnailQuality
	{
		Small,
		Medium,
		High,
		NoResize,
		MaximumQuality,
		MinimumStorage
	}
}
