/*
 * Lists the ways a document can be settled; the zero value, and so the default, is Unknown.
 */
namespace Calnenia.API.Digital.Models
{
	public enum eDocumentCash
	{
		Unknown,
		OnCredit,
		Cash,
		ProofOfPayment
	}
}
