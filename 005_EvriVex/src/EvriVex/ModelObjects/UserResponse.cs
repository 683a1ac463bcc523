/*
 * Holds one user's details as settable properties. Fields prefixed ac cover address, country, name
 * and phone data, fields prefixed po cover login and e-mail data, and Vat stands alone. Several
 * integer flags sit alongside them.
 */
using System;
using System.Web;

namespace EvriVex.ModelObjects
{
    public class UserDetails
    {
        public string acUserAccountID { get; set; }

        public string acCountryCode { get; set; }

        public string acCountryKey { get; set; }

        public string acCountryDescription { get; set; }

        public string acAddressLine1 { get; set; }

        public string acAddressLine2 { get; set; }

        public string acPostCode { get; set; }

        public string acRegion { get; set; }

        public string acCity { get; set; }

        public string acCountryID { get; set; }

        public string acUserID { get; set; }

        public string acFirstname { get; set; }

        public string acLastName { get; set; }

        public string acPhoneNumber { get; set; }

        public string acCellNumber { get; set; }

        public string Vat { get; set; }

        /// <summary>
        /// Nullable, so a value that was never set stays null instead of becoming 0.
        /// </summary>
        public Nullable<int> acTermsAccepted { get; set; }

        public string poUserID { get; set; }

        public string poUsername { get; set; }

        /// <summary>
        /// Unlike acTermsAccepted, these int flags cannot be null and read 0 when never set.
        /// </summary>
        public int poIsAdministrator { get; set; }

        public int poIsGuest { get; set; }

        public string poEmail { get; set; }

        public int poActive { get; set; }

        public int acForcePasswordChange { get; set; }

        public string poForgotKey { get; set; }
    }
}
