using Fenvovia.Libs.Base.Interfaces;
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Geocode return Address info.
    /// </summary>
    [Serializable]
    public class poGeoAddressInfo
    {
        /// <summary>
        /// Address
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// Sets if more than one addresses are found.
        /// </summary>
        public bool MoreThanOneAddresses { get; set; }
        /// <summary>
        /// latitude
        /// </summary>
        public double? Latitude { get; set; }
        /// <summary>
        /// longitude
        /// </summary>
        public double? Longtidute { get; set; }
    }
}
