using EvriVex.Attributes;

namespace EvriVex.Site.Models
{
    /// <summary>
    /// The account confirmation form: the key of the registration and the member's details.
    /// </summary>
    public class ConfirmModel
    {
        public string Key { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string PhoneNumber { get; set; }
        public string CellNumber { get; set; }

        [acVatCheck("GR", ErrorMessage = "{0}: not a valid Greek VAT number")]
        public string Vat { get; set; }

        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string CountryID { get; set; }
    }
}
