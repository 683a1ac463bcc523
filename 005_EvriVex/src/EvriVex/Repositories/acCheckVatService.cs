/*
 * Decides whether a VAT number is acceptable, first with a local nine-digit checksum and, when
 * that check fails and the caller asks for it, by querying the public EU VIES checkVatService over
 * SOAP. IsVATValid does only the arithmetic. CheckVat rejects empty input, runs the checksum, and
 * builds the binding and endpoint for the remote call only on that one path.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Text;
using EvriVex;
using VatClient;

namespace EvriVex.Repositories
{
    public class acCheckVatService
    {
        /// <summary>
        /// Accepts exactly nine characters that parse as an int. The first eight digits are
        /// weighted 256, 128 and so on down to 2 and summed, and the sum taken mod 11 and then mod
        /// 10 must equal the ninth digit. For 123456783: 256+256+192+128+80+48+28+16 = 1004, 1004
        /// mod 11 = 3, 3 mod 10 = 3, which matches the last digit.
        /// </summary>
        private Boolean IsVATValid(string c)
        {
            int test = 0;
            if ((c.Length != 9) || (!int.TryParse(c, out test)))
            {
                return false;
            }

            double sum = 0;
            var iter = c.Length - 1;
            c.ToCharArray().Take(iter).ToList().ForEach(c1 =>
            {
                sum += double.Parse(c1.ToString()) * Math.Pow(2, iter);
                --iter;
            });

            // A remainder of 10 turns into 0 through the second modulo, so the expected check
            // digit is always a single digit.
            if (sum % 11 % 10 == double.Parse(c.Substring(8)))
            {
                return true;
            }

            return false;
        }
        
        public bool CheckVat(string countryCode, string VAT, bool checkCompany = false)
        {
            if(string.IsNullOrEmpty(VAT) || string.IsNullOrEmpty(countryCode))
            {
                return false;
            }

            // fail is true when the checksum passes; the remote lookup below runs only when it is
            // false and checkCompany is set, and in every other case this value is returned
            // unchanged.
            bool fail = IsVATValid(VAT);
            if (!fail && checkCompany)
            {
                
                // For Austria the number is sent with a leading U, added here if the caller left
                // it out.
                if (countryCode.ToUpper().Equals("AT") && !VAT.StartsWith("U"))
                {
                    VAT = "U" + VAT;
                }

                bool valid;
                string name;
                string address;
                BasicHttpBinding b = new BasicHttpBinding();
                b.Name = "checkVatBinding";
                b.CloseTimeout = TimeSpan.FromMinutes(1);
                b.OpenTimeout = TimeSpan.FromMinutes(1);
                b.OpenTimeout = TimeSpan.FromMinutes(1);
                b.ReceiveTimeout = TimeSpan.FromMinutes(1);
                b.SendTimeout = TimeSpan.FromMinutes(1);
                b.AllowCookies = false;
                b.BypassProxyOnLocal = false;
                b.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
                b.MaxBufferSize = 65536;
                b.MaxBufferPoolSize = 65536;
                b.MaxReceivedMessageSize = 65536;
                b.MessageEncoding = WSMessageEncoding.Text;
                b.TextEncoding = System.Text.Encoding.UTF8;
                b.TransferMode = TransferMode.Buffered;
                b.UseDefaultWebProxy = true;
                b.ReaderQuotas.MaxDepth = 32;
                b.ReaderQuotas.MaxStringContentLength = 8192;
                b.ReaderQuotas.MaxArrayLength = 16384;
                b.ReaderQuotas.MaxBytesPerRead = 4096;
                b.ReaderQuotas.MaxNameTableCharCount = 16384;
                b.Security.Mode = BasicHttpSecurityMode.None;
                b.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                b.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                b.Security.Transport.Realm = "";
                b.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                b.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
                // The endpoint uses plain HTTP, matching security mode None on the binding, and
                // messages are capped at 64 KB.
                var e = new System.ServiceModel.EndpointAddress("http://ec.europa.eu/taxation_customs/vies/services/checkVatService");
                try
                {
                    var client = new VatServiceClient(b, e);
                    client.CheckVatDetails(ref countryCode, ref VAT, out valid, out name, out address);

                    // The service's verdict is returned on its own; name and address are filled by
                    // the call but not used.
                    return valid;
                }
                catch
                {
                    // Any exception, whether from creating the client or from the call itself,
                    // counts as an invalid number instead of propagating.
                    return false;
                }
            }

            return fail;
        }
    }
}
