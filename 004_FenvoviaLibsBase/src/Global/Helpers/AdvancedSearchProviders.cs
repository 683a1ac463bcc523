/*
 * Defines pluggable search providers that turn user input into display-ready search hits, plus the
 * result and access-rights types they use. A provider class carries the registration attribute,
 * receives its application context through the IpoAppContextInit interface, and exposes Search and
 * ShowResult. The configurable provider is set up with InitProviderData, asks a server-side
 * "SearchProviders" object for rows, maps them to results, and later opens the matching form for a
 * chosen result ID. Init must run before Search or ShowResult reach AppContext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Marks a provider class for schema registration under a domain and name; one per class, and
    /// subclasses do not inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poAdvancedSearchProviderAttribute : Fenvovia.Libs.Base.Schema.poRegisterSchemaItemAttribute
    {
        public poAdvancedSearchProviderAttribute(string domain, string name)
            : base(domain, name)
        { }

        protected override void Init(Fenvovia.Libs.Base.Schema.poSchemaItem item, Type t)
        {
            base.Init(item, t);
        }
    }

    /// <summary>
    /// One search hit: Header is the main text, Lines the extra text rows, and the Provider fields
    /// let a caller route the hit back to the provider that made it.
    /// </summary>
    public class poAdvancedSearchResult
    {
        public string Header { get; set; }
        public List<string> Lines { get; set; }
        public poAdvancedSearchResultKind Kind { get; set; }
        public string ID { get; set; }
        public string ProviderDescription { get; set; }
        public string ProviderID { get; set; }
        public Type ProviderType { get; set; }
        
        public poAdvancedSearchResult()
        {
            Lines = new List<string>();
        }
    }

    public abstract class poAdvancedSearchProvider : Fenvovia.Libs.Base.Interfaces.IpoAppContextInit
    {
        /// <summary>
        /// Only set by the explicit IpoAppContextInit.Init, so it stays null until that call.
        /// </summary>
        protected Fenvovia.Libs.Base.Interfaces.IpoAppContext AppContext;

        public abstract string Description { get; }
        public abstract string ID { get; }

        public abstract List<poAdvancedSearchResult> Search(string inputText, short? maxRecs);
        public abstract void ShowResult(string ID);
        protected abstract bool Security { get; }

        void Fenvovia.Libs.Base.Interfaces.IpoAppContextInit.Init(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext)
        {
            AppContext = appContext;
        }

        /// <summary>
        /// Whether the provider takes part in searching; it simply mirrors the subclass's Security
        /// rule.
        /// </summary>
        public bool Active
        {
            get
            {
                return Security;
            }
        }
    }

    public class poCustomSearchProvider : poAdvancedSearchProvider
    {
        private string _ID;
        private string _Description;
        private poCustomSearchProviderData _ProviderData;

        public override string Description
        {
            get
            {
                return _Description;
            }
        }

        public override string ID
        {
            get
            {
                return _ID;
            }
        }

        protected override bool Security
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Must be called before Search or ShowResult; until then both return without doing
        /// anything.
        /// </summary>
        public void InitProviderData(string sID, string description, poCustomSearchProviderData data)
        {
            _ID = sID;
            _Description = description;
            _ProviderData = data;
        }

        /// <summary>
        /// The server call receives the whole provider data and the raw text; maxRecs is not passed
        /// on.
        /// </summary>
        public override List<poAdvancedSearchResult> Search(string inputText, short? maxRecs)
        {
            List<poAdvancedSearchResult> result = new List<poAdvancedSearchResult>();
            if (Fenvovia.Libs.Base.poSys.IsNull(_ProviderData))
                return result;
            var ds = AppContext.CallObjectMethod<DataSet>("Fenvovia", "SearchProviders", "GetCustomSearchProviderResults", new object[] { _ProviderData, inputText});
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                List<string> lst = new List<string>();
                // Lines gets zero to two entries, only for configured columns, always Line1 before
                // Line2.
                if (!string.IsNullOrEmpty(_ProviderData.Line1Column))
                    lst.Add(Convert.ToString(r[_ProviderData.Line1Column]));
                if (!string.IsNullOrEmpty(_ProviderData.Line2Column))
                    lst.Add(Convert.ToString(r[_ProviderData.Line2Column]));

                // KeyColumn and HeaderColumn are read for every row with no emptiness check, so
                // both must name columns present in the result table.
                poAdvancedSearchResult item = new poAdvancedSearchResult() 
                {
                    ID = Convert.ToString(r[_ProviderData.KeyColumn]), 
                    Header = Convert.ToString(r[_ProviderData.HeaderColumn]), 
                    ProviderDescription = this.Description,
                    ProviderType = this.GetType(),
                    ProviderID = this.ID,
                    Lines = lst
                };
                result.Add(item);
            }

            return result;
        }

        public override void ShowResult(string ID)
        {
            if (Fenvovia.Libs.Base.poSys.IsNull(_ProviderData))
                return;
            if (string.IsNullOrEmpty(ID))
                return;
            // Forms are only opened on a client context; on the server this does nothing.
            if (AppContext.IsServer)
                return;
            if (string.IsNullOrEmpty(_ProviderData.FormAction))
                return;
            // FormAction must hold exactly two parts separated by ';', passed as the first two
            // FormShow arguments; for example "Orders;Edit" gives "Orders" and "Edit", while
            // "Orders" or "A;B;C" makes the method return without opening anything.
            string[] arr = _ProviderData.FormAction.Split(new char[] { ';' });
            if (arr == null)
                return;
            if(arr.Length != 2)
                return;
            
            Fenvovia.Libs.Base.Interfaces.poFormArgs frmArgs = new Fenvovia.Libs.Base.Interfaces.poFormArgs();
            frmArgs.EditValue = ID;
            // LocateRecord with EditValue set to the result ID asks the form to position on that
            // record.
            frmArgs.OpenMode = Fenvovia.Libs.Base.Interfaces.poFormOpenMode.LocateRecord;

            ((Fenvovia.Libs.Base.Interfaces.IpoObjectServices)AppContext).GetService<Fenvovia.Libs.Base.Interfaces.IpoActionsFactory>().FormShow(arr[0], arr[1], frmArgs);
        }
    }

    [Serializable]
    public class poSearchProviderAccessItem
    {
        public short AccessType { get; set; }
        public string ID { get; set; }
    }

    [Serializable]
    public class poSearchProviderData
    {
        /// <summary>
        /// Starts as an empty list so callers can add items without a null check.
        /// </summary>
        public List<poSearchProviderAccessItem> AccessRights { get; set; }

        public poSearchProviderData()
        {
            AccessRights = new List<poSearchProviderAccessItem>();
        }
    }

}
