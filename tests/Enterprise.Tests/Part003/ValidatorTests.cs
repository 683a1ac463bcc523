using System.Linq;
using System.Xml.Linq;
using Xunit;
using ZaldeMex.Libs.Base.XmlValidation;

namespace Enterprise.Tests.Part003
{
    /// <summary>
    /// Validator: each element named like a schema's root is validated against that schema
    /// </summary>
    public class ValidatorTests
    {
        private const string Xsd =
            @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://lorlenex.schemas/customerXmlSchema.xsd' elementFormDefault='qualified'>
                <xs:element name='customer'>
                  <xs:complexType><xs:sequence>
                    <xs:element name='code' type='xs:string'/>
                    <xs:element name='balance' type='xs:decimal'/>
                  </xs:sequence></xs:complexType>
                </xs:element>
              </xs:schema>";

        private static Validator NewValidator()
        {
            var validator = new Validator();
            validator.AddSchema(Xsd);
            return validator;
        }

        // rows a and c are valid; b has a balance that is not a number
        private static XDocument Customers(string balanceOfB = "x")
        {
            return XDocument.Parse("<customers>" +
                "<customer><code>a</code><balance>1.5</balance></customer>" +
                "<customer><code>b</code><balance>" + balanceOfB + "</balance></customer>" +
                "<customer><code>c</code><balance>3</balance></customer></customers>");
        }

        [Fact]
        public void EveryRowIsValidated()
        {
            Assert.Equal(new[] { "customer" }, NewValidator().GetQualifiedRootNames());
            Assert.True(NewValidator().ValidateDocument(Customers("2")));

            var validator = NewValidator();
            Assert.False(validator.ValidateDocument(Customers()));
            Assert.Contains("balance", validator.validationEventArgs.Message);
        }

        [Fact]
        public void RefOverloadRemovesTheInvalidRows()
        {
            XDocument doc = Customers();

            Assert.False(NewValidator().ValidateDocument(ref doc));
            Assert.Equal(new[] { "a", "c" }, doc.Root.Elements().Select(p => p.Elements().First().Value));
        }

        [Fact]
        public void ErrorDocumentListsEachInvalidRow()
        {
            XDocument doc = Customers();
            XDocument errors = null;

            Assert.False(NewValidator().ValidateDocument(ref doc, ref errors));
            XElement error = errors.Root.Elements("error").Single();
            Assert.Equal("b", error.Element("object").Descendants().First(p => p.Name.LocalName == "code").Value);
            Assert.Contains("balance", error.Element("msg").Value);
        }

        [Fact]
        public void ErrorOnTheRowItselfListsTheRow()
        {
            XDocument doc = XDocument.Parse("<customers><customer><code>b</code></customer></customers>");
            XDocument errors = null;

            Assert.False(NewValidator().ValidateDocument(ref doc, ref errors));
            XElement error = errors.Root.Elements("error").Single();
            Assert.Equal("b", error.Element("object").Descendants().First(p => p.Name.LocalName == "code").Value);
        }
    }
}
