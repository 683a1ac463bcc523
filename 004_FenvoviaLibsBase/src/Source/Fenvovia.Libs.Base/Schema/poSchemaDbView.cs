/*
 * Defines the base for schema database views, where each subclass builds its SQL text from the app
 * context, and the attribute that registers a view class. The attribute holds a short name and
 * level and marks the view as physical by default. When registration initializes the item, it
 * copies these three values into NamedArgs.
 */
using System;
using System.Web.Script.Serialization;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Schema
{
    [Serializable]
    public abstract class poSchemaDbView
    {
        protected abstract string GetSQLText(IpoAppContext appContext);
        public string SQLText(IpoAppContext appContext)
        {
            return GetSQLText(appContext);
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaDbViewAttribute : poRegisterSchemaItemAttribute
    {
        private bool _Physical;


        public bool Physical { get {return _Physical; } set { _Physical = value; } }


        private string _ShortName;

        public string ShortName
        {
            get { return _ShortName; }
            set { _ShortName = value; }
        }

        private int _Level;

        public int Level { get { return _Level; } set { _Level = value; } }

        public poSchemaDbViewAttribute(string domain, string name, string shortName, int level = 0):
            base(domain, name)
        {
            // This default can be overridden only through the Physical property, for example with
            // a named argument where the attribute is applied.
            Physical = true;
            ShortName = shortName;
            Level = level;
        }

        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);
            NamedArgs["Physical"] = Physical;
            NamedArgs["ShortName"] = ShortName;
            NamedArgs["Level"] = Level;
        }
    }
}
