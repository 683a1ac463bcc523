/*
 * Plain data holder for one result of an update check on other files. It exposes five string
 * properties, each backed by a field with no validation or conversion.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// rückgabe von CheckForUpdateOtherFiles
    /// </summary>
    public class poCheckForUpdateOtherFilesResponse
    {
        private string _fid;
        private string _location;
        private string _lenght;
        private string _version;
        private string _cryptoID;

        public string Fid
        {
            get { return _fid; }
            set { _fid = value; }
        }

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// The length is kept as a string, so callers must parse it themselves; its backing field
        /// is _lenght.
        /// </summary>
        public string Length
        {
            get { return _lenght; }
            set { _lenght = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string CryptoID
        {
            get { return _cryptoID; }
            set { _cryptoID = value; }
        }
    }
}
