/*
 * Base data object whose constructor copies the schema domain and name from a schema attribute on
 * its runtime class.
 */
using System;
using System.Reflection;
namespace Fenvovia.Libs.Base.DataInfos
{
  public class poDataInfoLogicObject : poObject
  {
    protected internal string SchemaDomain { get; set; }
    protected internal string SchemaName { get; set; }
    protected internal string HelpID { get; set; }

    public poDataInfoLogicObject()
    {

      // GetType() yields the derived class, so its attribute or an inherited one applies; without
      // one, both names stay null.
      var p = GetType().GetCustomAttributes(typeof(poSchemaObjectAttribute), true) as poSchemaObjectAttribute[];
      if (p.Length > 0)
      {
        this.SchemaDomain = Convert.ToString(p[0].NamedArgs["Domain"]);
        this.SchemaName = Convert.ToString(p[0].NamedArgs["Name"]);
      }
    }

    protected void UpdateHelpID(string helpID)
    {
      HelpID = helpID;
    }
  }
}
