namespace Fenvovia.Libs.Base.Schema
{
    using Fenvovia.Libs.Base.Interfaces;
    using System;
    using System.Collections.Generic;

    public class poActionStructureItem
    {
        //methods
        public poActionStructureItem()
        {
            this.Items = new List<poActionStructureItem>();
        }
        public poActionStructureItem(string caption, string domainName, string actionName)
            : this()
        {
            Caption = caption;
            DomainName = domainName;
            ActionName = actionName;
        }
        public poActionStructureItem(string caption, string domainName, string actionName, Action<List<poActionStructureItem>> childs)
            : this(caption, domainName, actionName)
        {
            childs(Items);
        }

        //props
        public string Caption { get; set; }
        public string DomainName { get; set; }
        public string ActionName { get; set; }

        //subitems
        public List<poActionStructureItem> Items { get; set; }
    }

    //action structure definition
    /// <summary>
    /// Maintains structures of Actions, which is avaibles for Users, grouped by role or userid!
    /// This schema Action should be inherited.
    /// you need override the init using the Items.Add... method to define your own structure!
    /// And you need add an attrib poSchemaActionsStructureAttribute to this class in order to find this schema with DomainName extension
    /// </summary>
    /// <see cref="poSchemaActionsStructureAttribute"/>
    /// <example>
    /// eg. [poSchemaActionsStructureAttribute("demo2")]
    /// eg. [poSchemaActionsStructureAttribute(typeof(poAppContext))]
    /// </example>
    public class poActionsStructure : IpoAppContextInit
    {
        //ctor
        public poActionsStructure()
        {
            this.Items = new List<poActionStructureItem>();
        }

        //Items
        public List<poActionStructureItem> Items { get; set; }

        public string Caption { get; set; }

        //internal systems
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            this.AppContext = appContext;
            this.Init();
        }

        /// <summary>
        /// Override this method to initialize the instance
        /// </summary>
        protected virtual void Init()
        {
        }

        /// <summary>
        /// The Applicationcontext
        /// </summary>
        public IpoAppContext AppContext { get; private set; }
    }
}
