/*
 * Describes the EvriVex schema application to the framework after the base defaults are set. It
 * gives the name, alias and single domain, database version 11, application version 1.1, domain
 * level 1, and the Login method of the EvriVex Session object, written as a semicolon-separated
 * string.
 */
using Reeb.SqlOM;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace EvriVex.Libs.Base.Schema
{
    public class acSchemaApplication : poSchemaApplication
    {
        protected override void Init()
        {
            base.Init();

            Name = "EvriVex";
            AliasName = "EvriVex";
            DomainKey = "EvriVex";
            DomainName = "EvriVex";
            DbVersion = 11;
            MajorVersion = 1;
            MinorVersion = 1;


            Domains.Add("EvriVex");


            LoginMethod = "EvriVex;Session;Login";
            DomainLevel = 1;
        }
    }
}
