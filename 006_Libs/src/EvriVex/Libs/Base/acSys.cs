/*
 * Provides one shared instance, built by the static constructor, with string character checks and
 * JSON helpers. Serializing and deserializing use the same settings (ISO dates, invariant culture,
 * unspecified time zone), so text written by one reads back under the same conventions through the
 * other.
 */
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Fenvovia.Libs.Base;

namespace EvriVex.Libs.Base
{
    public class acSys
    {
        #region Members

        public poSys poSys;

        // Report: Base controls
        public const string ReportCompany = "Company";

        public const string ReportCompanyLogo = "Logo";
        public const string ReportUser = "User";

        #endregion Members

        #region Constructors

        static acSys()
        {
            Instance = new acSys();
        }

        #endregion Constructors

        #region Properties

        public static acSys Instance { get; private set; }

        #endregion Properties

        #region Public metthods
        

        /// <summary>
        /// Null or empty input gives false; otherwise every character must be a letter or digit, so
        /// "ab12" gives true and "ab-12" false.
        /// </summary>
        public bool IsAlphaNum(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            return str.ToCharArray().All(c => (char.IsLetter(c) || char.IsNumber(c)));
        }

        public bool IsNum(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            // char.IsNumber accepts any Unicode numeric character, such as '½', not only 0 to 9.
            return str.ToCharArray().All(c => char.IsNumber(c));
        }

        #endregion Public metthods

        #region Json methods
        public string JsonSerializeObject(object graph)
        {
            return JsonConvert.SerializeObject(graph, new JsonSerializerSettings()
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                Culture = CultureInfo.InvariantCulture,
                DateTimeZoneHandling = DateTimeZoneHandling.Unspecified
            });
        }


        /// <summary>
        /// Mirrors the settings of JsonSerializeObject so that dates round-trip unchanged.
        /// </summary>
        public T JsonDerializeObject<T>(string data)
        {
            return JsonConvert.DeserializeObject<T>(data, new JsonSerializerSettings()
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                Culture = CultureInfo.InvariantCulture,
                DateTimeZoneHandling = DateTimeZoneHandling.Unspecified
            });
        } 

        #endregion
    }
}
