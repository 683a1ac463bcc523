/*
 * Serializable holder pairing two byte arrays with a demo flag and three strings; it has no
 * behavior.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers.Others
{
    [Serializable]
    public class poLicenseStorage
    {
        public byte[]   Data    { get; set; }
        public byte[]   Genesis { get; set; }
        public bool     IsDemo  { get; set; }
        public string   Key     { get; set; }
        public string   Serial  { get; set; }
        public string   Hashkey { get; set; }
    }
}
