/*
 * Holds one keyed value in typed slots: string, integer, decimal, date or byte array.
 */
using System;
using System.Web;

namespace EvriVex.ModelObjects
{
    public class poSys
    {
        public string poID { get; set; }
        public string poKey { get; set; }
        public string poValStr { get; set; }
        /// <summary>
        /// Nullable slots stay null rather than zero when no value is set.
        /// </summary>
        public int? poValInt { get; set; }
        public decimal? poValDec { get; set; }
        public DateTime? poValDate { get; set; }
        public Byte[] poValBlob { get; set; }
    }
}
