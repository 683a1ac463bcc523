/*
 * Enumerates document types; default(eDocumentType) is Unknown, because it is the zero member.
 */
namespace Calnenia.API.Digital.Models
{
	public enum eDocumentType
	{
		Unknown,
		Receipt,
		Invoice,
		CashReceipt,
		PaymentReceipt,
		CreditInvoice,
		Msg,
		RetailPackingAccount,
		RetailReceipt,
		SimplifiedInvoice
	}
}
