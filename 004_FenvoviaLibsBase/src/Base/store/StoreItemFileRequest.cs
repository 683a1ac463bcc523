/*
 * Holds a token, guid and type as serializable data for a store item file request.
 */
using Newtonsoft.Json;
using System;

namespace Fenvovia.Libs.Base.Store {
    [Serializable]
    public class poStoreItemFileRequest {
        public string Token { get; set; }
        public string Guid { get; set; }
        public string Type { get; set; }
    }
}
