/*
 * Serializable record of a work area's alias, application name and database alias, all strings
 * left null until set; GetWorkArea on the alias service returns this type.
 */
using System;

namespace Fenvovia.Libs.Base.DataCenter.Helpers
{
    [Serializable]
    public class poDCWorkArea
    {
        public poDCWorkArea()
        {
        }

        /// <summary>
        /// Field-based serializers such as BinaryFormatter use this field name, not the property
        /// name Alias.
        /// </summary>
        private string fAliasdCH;
        public string Alias
        {
            get { return fAliasdCH; }
            set { fAliasdCH = value; }
        }

        private string fApplicationName;
        public string ApplicationName
        {
            get { return fApplicationName; }
            set { fApplicationName = value; }
        }

        private string fDatabaseAlias;
        public string DatabaseAlias
        {
            get { return fDatabaseAlias; }
            set { fDatabaseAlias = value; }
        }


    }
}
