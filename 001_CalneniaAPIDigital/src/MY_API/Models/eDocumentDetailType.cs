/*
 * Enumerates document detail types; an unset value defaults to Unknown, the zero member.
 */
namespace Calnenia.API.Digital.Models
{
	public enum eDocumentDetailType
	{
		Unknown,
		TDA,
		TIM,
		TPY,
		PT,
		TPY_DA,
		ALP,
		APY,
		Z,
		EAS,
		AED,
		LOG,
		F,
		ESA,
		ASF,
		KOIN,
		ENOIK,
		FD,
		SIN,
		EFKA
	}
}
