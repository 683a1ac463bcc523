/*
 * Accepts a property value only when the VAT check service confirms it for the country code given
 * to the constructor.
 */
using EvriVex.Repositories;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace EvriVex.Attributes
{

    public class acVatCheckAttribute : ValidationAttribute
    {
        private string CountryCode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public acVatCheckAttribute(string CountryCode)
        {
            this.CountryCode = "";
            this.CountryCode = CountryCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // The value is cast to string, and a null return means success under
            // ValidationAttribute's convention.
            if (new acCheckVatService().CheckVat(CountryCode, (string)value, false))
                return null;

            // The error message is formatted with the validated member's display name.
            return new ValidationResult(this.FormatErrorMessage(validationContext.DisplayName));
        }
    }
}
