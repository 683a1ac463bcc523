using EvriVex.Attributes;
using EvriVex.Repositories;
using System.ComponentModel.DataAnnotations;
using Xunit;

namespace Enterprise.Tests.Part005
{
    public class VatCheckTests
    {
        [Theory]
        [InlineData("094019245")]
        [InlineData("090000045")]
        public void ValidGreekVatNumberPasses(string vat)
        {
            Assert.True(new acCheckVatService().CheckVat("EL", vat));
        }

        [Theory]
        [InlineData("EL", "094019246")]   // wrong check digit
        [InlineData("EL", "094019240")]   // wrong check digit 0
        [InlineData("EL", "09401924")]    // 8 digits
        [InlineData("EL", "09401924A")]   // not a number
        [InlineData("", "094019245")]     // no country
        public void InvalidVatNumberFails(string countryCode, string vat)
        {
            Assert.False(new acCheckVatService().CheckVat(countryCode, vat));
        }

        [Fact]
        public void VatCheckAttributeValidatesThroughTheService()
        {
            var model = new object();
            var attribute = new acVatCheckAttribute("EL") { ErrorMessage = "{0}: invalid VAT number" };

            Assert.Null(attribute.GetValidationResult("094019245", new ValidationContext(model) { DisplayName = "VAT" }));
            Assert.Equal("VAT: invalid VAT number", attribute.GetValidationResult("094019246", new ValidationContext(model) { DisplayName = "VAT" }).ErrorMessage);
        }
    }
}
