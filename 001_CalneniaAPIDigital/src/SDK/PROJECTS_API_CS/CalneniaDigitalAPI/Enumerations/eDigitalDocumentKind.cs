/*
 * Separates file documents from text ones; an unset value defaults to File.
 */
namespace Calnenia.API.Digital
{
	public enum eDigitalDocumentKind
	{
		File,
		Text
	}
}
