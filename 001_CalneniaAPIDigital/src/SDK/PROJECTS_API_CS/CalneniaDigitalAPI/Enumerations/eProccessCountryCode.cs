/*
 * Lists processing country codes; with no Unknown member, an unset value means GR.
 */
namespace Calnenia.API.Digital
{
	public enum eProcessCountryCode
	{
		GR,
		CY,
		AR
	}
}
