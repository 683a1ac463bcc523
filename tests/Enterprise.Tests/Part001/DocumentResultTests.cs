using System;
using Calnenia.API.Digital;
using Calnenia.API.Digital.Models;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Part001
{
    public class DocumentResultTests
    {
        private const string EngineJson = @"{
            ""promotedNumber"": { ""number"": ""A-1043"", ""date"": 0, ""probability"": 0.9 },
            ""promotedDate"": { ""date"": 1700006400, ""probability"": 0.8 },
            ""publisherTIN"": { ""tin"": ""094014201"", ""probability"": 0.95 },
            ""customerTIN"": { ""tin"": ""998877665"", ""probability"": 0.7 },
            ""promotedType"": { ""docType"": 1, ""probability"": 0.6 },
            ""promotedCash"": { ""cashType"": 2, ""probability"": 0.6 },
            ""promotedAmounts"": [
                { ""net"": 10.0, ""vatPercent"": 24, ""vatAmount"": 2.4, ""total"": 12.4, ""probability"": 0.3 },
                { ""net"": 100.0, ""vatPercent"": 24, ""vatAmount"": 24.0, ""total"": 124.0, ""probability"": 0.9 }
            ],
            ""passTexts"": [ ""INVOICE A-1043"" ],
            ""countryCode"": ""CY"",
            ""totalPasses"": 3,
            ""duration"": 250
        }";

        [Fact]
        public void EngineResultIsReadIntoPromotedFields()
        {
            DocumentResult result = JsonConvert.DeserializeObject<DocumentResult>(EngineJson);

            Assert.Equal("A-1043", result.PromotedNumber.Number);
            Assert.Equal(new DateTime(2023, 11, 15), result.PromotedDate.ToDate().Date);
            Assert.Equal("094014201", result.PublisherTIN.TIN);
            Assert.Equal(eProcessCountryCode.CY, result.CountryCode);
            Assert.Equal(3, result.TotalPasses);

            string summary = result.ToShortString();
            Assert.Contains("Number: A-1043", summary);
            Assert.Contains("Publisher's TIN: 094014201", summary);
            // the most probable amount set comes first
            Assert.True(summary.IndexOf("Amount (Total): 124") < summary.IndexOf("Amount (Total): 12.4"));
        }
    }
}
