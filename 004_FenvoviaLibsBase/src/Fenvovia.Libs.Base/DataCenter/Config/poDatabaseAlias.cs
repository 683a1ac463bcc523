using System;

namespace Fenvovia.Libs.Base.DataCenter.Config
{
    /// <summary>
    /// A database known to the data center by its alias.
    /// </summary>
    [Serializable]
    public class poDatabaseAlias
    {
        public poDatabaseAlias()
        {
        }

        private string fName;
        public string Name
        {
            get { return fName; }
            set { fName = value; }
        }

        private string fDbType;
        public string DbType
        {
            get { return fDbType; }
            set { fDbType = value; }
        }

        private string fConnectionString;
        public string ConnectionString
        {
            get { return fConnectionString; }
            set { fConnectionString = value; }
        }
    }
}
