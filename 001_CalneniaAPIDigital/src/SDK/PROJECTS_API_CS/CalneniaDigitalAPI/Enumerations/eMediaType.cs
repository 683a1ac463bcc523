/*
 * Lists media formats; UNKNOWN is the zero member and so the default value.
 */
namespace Calnenia.API.Digital
{
	public enum eMediaType
	{
		UNKNOWN,
		PDF,
		JPG,
		PNG,
		TIFF,
		BMP,
		Picture
	}
}
