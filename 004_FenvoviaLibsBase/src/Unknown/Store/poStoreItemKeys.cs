/*
 * Serializable set of identifier strings, a short product id and an int revision for a store item,
 * used as the entries of poStoreItemListResponse and the keys of poStoreItemRequest; it holds no
 * logic.
 */
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Store
{
    /// <summary>
    /// Keys Identifier for StoreItem in used ProductStore
    /// </summary>
    [System.Serializable()]
    public class poStoreItemKeys
    {
        public string ApiKey { get; set; }
        public string Guid { get; set; }
        public string Locale { get; set; }
        public short ProductId { get; set; }
        public string Domain { get; set; }
        public string Key1 { get; set; }
        public string Key2 { get; set; }
        public string Serialnumber { get; set; }
        public string Properties { get; set; }
        public int Revision { get; set; }

        public poStoreItemKeys() { }
    }
}
