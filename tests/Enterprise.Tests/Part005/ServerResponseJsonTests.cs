using System;
using System.Collections.Generic;
using System.Data;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using Xunit;

namespace Enterprise.Tests.Part005
{
    public class ServerResponseJsonTests
    {
        [Fact]
        public void ResponseRoundTripsWithItsPayload()
        {
            var sent = new ServerResponse<List<UserPermissions>>()
            {
                Status = "OK",
                TResult = new List<UserPermissions>() { new UserPermissions() { resource = "Invoices", operation = "Read" } }
            };

            string json = JSON.ToJSON(sent);
            var received = JSON.FromJSON<ServerResponse<List<UserPermissions>>>(json);

            Assert.DoesNotContain("TResult", json);   // [ScriptIgnore] members stay out
            Assert.DoesNotContain("\"Code\"", json);
            Assert.Equal("OK", received.Status);
            Assert.Equal("Read", Assert.Single(received.TResult).operation);
        }

        [Fact]
        public void AuthObjectReadsServerDatesInBothFormats()
        {
            string iso = "{\"Status\":\"OK\",\"Result\":\"{\\\"guest\\\":0,\\\"username\\\":\\\"maria\\\",\\\"expired\\\":\\\"2030-05-01T10:00:00Z\\\"}\"}";
            string ms = "{\"Status\":\"OK\",\"Result\":\"{\\\"guest\\\":0,\\\"username\\\":\\\"maria\\\",\\\"expired\\\":\\\"\\\\/Date(1903860000000)\\\\/\\\"}\"}";

            foreach (string json in new[] { iso, ms })
            {
                AuthObject auth = JSON.FromJSON<ServerResponse<AuthObject>>(json).TResult;
                Assert.Equal("maria", auth.username);
                Assert.Equal(new DateTime(2030, 5, 1, 10, 0, 0), auth.expired.ToUniversalTime());
            }
        }

        [Theory]
        [InlineData("902 Invalid username or password", 902)]
        [InlineData("Connection lost\r\n923 Session expired", 923)]
        [InlineData("Unknown failure", null)]
        public void ErrorCodeComesFromTheErrorText(string error, int? code)
        {
            var received = JSON.FromJSON<ServerResponse<AuthObject>>(JSON.ToJSON(new ServerResponse<AuthObject>() { Status = "ERROR", Error = error }));

            Assert.Equal(code, received.Code);
            Assert.Null(received.TResult);
        }

        [Fact]
        public void RowsOfAResponseReadAsDataTable()
        {
            var rows = JSON.FromJSON<ServerResponse<List<Dictionary<string, object>>>>(
                "{\"Status\":\"OK\",\"Result\":\"[{\\\"ecID\\\":1,\\\"ecName\\\":\\\"Alpha\\\"},{\\\"ecID\\\":2,\\\"ecName\\\":\\\"Beta\\\"}]\"}");

            DataTable table = JSON.FromJSON<DataTable>(rows.Result);

            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Beta", table.Rows[1]["ecName"]);
        }
    }
}
