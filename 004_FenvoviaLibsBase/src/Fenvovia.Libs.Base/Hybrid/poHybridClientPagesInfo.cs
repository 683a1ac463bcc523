/*
 * Holds plain data objects for a client page: the page itself, its libraries, its input arguments,
 * its dependencies, and a filter used to look pages up. It also defines a server script preloaded
 * with a JavaScript template, and a script context whose nested engine module registers the names
 * and types that template relies on. The template reads `sc$HybridServerScript`, which is only
 * usable because `EngineModule.Init` registers that exact name. The data classes carry no logic;
 * callers fill and read their properties directly.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Hybrid
{
    #region poHybridClientPagesInfo

    /// <summary>
    /// Page record that owns three child collections. The constructor creates the lists so callers
    /// can call Add at once, but the public setters still accept null.
    /// </summary>
    public class poHybridClientPagesInfo
    {
        #region Declarations

        private string _ID;
        private string _Name;
        private string _UpID;
        private string _Code;
        /// <summary>
        /// Nullable here, while the filter class uses a plain int that reads 0 when never set.
        /// </summary>
        private int? _RevisionNumber;
        private string _LanguageID;

        #endregion

        #region Constructors

        public poHybridClientPagesInfo()
            : base()
        {
            this.Libraries = new List<poHybridClientPagesLibraries>();
            this.InArgs = new List<poHybridClientPagesInArgs>();
            this.Dependencies = new List<poHybridClientPagesDependencies>();
        }

        #endregion

        #region Properties

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string UpID
        {
            get { return _UpID; }
            set { _UpID = value; }
        }
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }
        public int? RevisionNumber
        {
            get { return _RevisionNumber; }
            set { _RevisionNumber = value; }
        }
        public string LanguageID
        {
            get { return _LanguageID; }
            set { _LanguageID = value; }
        }
        /// <summary>
        /// The constructor does not create this, so it stays null until assigned.
        /// </summary>
        public poHybridInterfaceData Data { get; set; }
        public List<poHybridClientPagesInArgs> InArgs { get; set; }
        public List<poHybridClientPagesLibraries> Libraries { get; set; }
        public List<poHybridClientPagesDependencies> Dependencies { get; set; }

        #endregion
    }

    #endregion

    #region poHybridClientPagesLibraries

    /// <summary>
    /// One library entry of a page. Every numeric field is a nullable short, so null means unset
    /// rather than 0. No range or meaning is enforced in this class.
    /// </summary>
    public class poHybridClientPagesLibraries
    {
        #region Declarations

        private string  _Name;
        private string  _UpID;
        private string  _ID;
        private int?    _RevisionNumber;
        private string  _LanguageID;
        private string _Data;
        private short?  _System;
        private short?  _OrderNo;
        private short?  _Type;
        private short?  _OnLoad;
        private short?  _Kind;
        private string  _Url;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field null; nothing is given a default.
        /// </summary>
        public poHybridClientPagesLibraries()
            : base()
        {
        }

        #endregion

        #region properties

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string UpID
        {
            get { return _UpID; }
            set { _UpID = value; }
        }
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        /// <summary>
        /// Inside this class the simple name System binds to this property, so framework types
        /// referenced here must be written as `global::System`.
        /// </summary>
        public short? System
        {
            get { return _System; }
            set { _System = value; }
        }
        public short? OrderNo
        {
            get { return _OrderNo; }
            set { _OrderNo = value; }
        }
        public short? Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public int? RevisionNumber
        {
            get { return _RevisionNumber; }
            set { _RevisionNumber = value; }
        }
        public string LanguageID
        {
            get { return _LanguageID; }
            set { _LanguageID = value; }
        }
        public short? OnLoad
        {
            get { return _OnLoad; }
            set { _OnLoad = value; }
        }
        public short? Kind
        {
            get { return _Kind; }
            set { _Kind = value; }
        }
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }

        #endregion
    }

    #endregion

    #region poHybridClientPagesInArgs

    /// <summary>
    /// Input argument declaration: a name plus a nullable short that is stored as given, with no
    /// check.
    /// </summary>
    public class poHybridClientPagesInArgs
    {
        #region Declarations

        private string _Name;
        private short? _Required;

        #endregion

        #region Constructors

        public poHybridClientPagesInArgs()
            : base()
        {
        }

        #endregion

        #region properties

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public short? Required
        {
            get { return _Required; }
            set { _Required = value; }
        }

        #endregion
    }

    #endregion

    #region poHybridClientPagesDependencies

    /// <summary>
    /// Dependency entry of a page. It has the same name/UpID/ID triple as a library, plus a
    /// nullable `Kind`.
    /// </summary>
    public class poHybridClientPagesDependencies
    {
        #region Declarations

        private string _Name;
        private string _UpID;
        private string _ID;
        private short? _Kind;

        #endregion

        #region Constructors

        public poHybridClientPagesDependencies()
            : base()
        {
        }

        #endregion

        #region properties

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string UpID
        {
            get { return _UpID; }
            set { _UpID = value; }
        }
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public short? Kind
        {
            get { return _Kind; }
            set { _Kind = value; }
        }

        #endregion
    }

    #endregion

    #region poHybridClientPagesFilters

    /// <summary>
    /// Only this filter and the server script carry `[Serializable]`; the four page classes above
    /// do not.
    /// </summary>
    [Serializable]
    public class poHybridClientPagesFilters
    {
        #region Declarations

        private string _Name;
        private string _UpID;
        private string _ID;
        /// <summary>
        /// Non-nullable, so an unset filter carries revision 0 and cannot be told apart from an
        /// explicit 0.
        /// </summary>
        private int _RevisionNumber;
        private string _LangID;
        private List<poHybridLibrariesFilters> _LibraryFilters;

        #endregion

        #region Constructors

        public poHybridClientPagesFilters()
            : base()
        {
            // Created eagerly like the page lists; the setter below can still replace it with
            // null.
            _LibraryFilters = new List<poHybridLibrariesFilters>();
        }

        #endregion

        #region properties

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string UpID
        {
            get { return _UpID; }
            set { _UpID = value; }
        }
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public int RevisionNumber
        {
            get { return _RevisionNumber; }
            set { _RevisionNumber = value; }
        }
        public string LangID
        {
            get { return _LangID; }
            set { _LangID = value; }
        }
        public List<poHybridLibrariesFilters> LibraryFilters
        {
            get { return _LibraryFilters; }
            set { _LibraryFilters = value; }
        }

        #endregion
    }

    #endregion

    #region poHybridServerScript

    /// <summary>
    /// Script whose `Code` and `EntryPoint` are filled by the constructor, typed to the hybrid
    /// context so the engine module below supplies its globals.
    /// </summary>
    [Serializable]
    public class poHybridServerScript :
        Base.Script.poScript<poHybridServerScriptContext>
    {
        #region Constructors

        public poHybridServerScript()
            : base()
        {
            // Names the function declared in the template assigned next; the two strings must stay
            // in step if either is renamed.
            this.EntryPoint = "mainHybridScript";

            // Verbatim string, so each doubled quote reaches the script as one quote, for example
            // `inArgs["ScriptID"]`. The template copies `ScriptID` into `HybridScriptID`, parses
            // the `InputBuffer` argument from JSON text, then fetches `OutArgs` after the
            // placeholder where user code goes.
            this.Code = @"
function mainHybridScript() {

	// Input Arguments dictionary
	var inArgs = sc$HybridServerScript.InArgs;

	// Set ScriptID from Input Arguments in Hybrid Variable appropriate Property
	sc$HybridServerScript.HybridScriptID = inArgs[""ScriptID""];

	// Deserialize JSON.Stringify <Input Buffer>
	var inputObject = sc$Context.JsonDeserialize(inArgs[""InputBuffer""]);

	//......................
	// Place your code below
	//......................


	// Output Arguments dictionary
	var outArgs = sc$HybridServerScript.OutArgs;

}";

        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the template with an empty string but leaves `EntryPoint` as
        /// `mainHybridScript`, so the entry point names a function that is absent until new code is
        /// set.
        /// </summary>
        public void ClearCode()
        {
            Code = string.Empty;
        }

        #endregion
    }

    /// <summary>
    /// The generic argument ties this context to its nested `EngineModule`, whose `Init` decides
    /// which names scripts can reach.
    /// </summary>
    public class poHybridServerScriptContext :
        Base.Script.poScriptContext<poHybridServerScriptContext.EngineModule>
    {
        #region Constructors

        public poHybridServerScriptContext()
            : base()
        {
        }

        #endregion

        #region EngineModule

        /// <summary>
        /// Module that registers the script-visible variables and types for hybrid server scripts.
        /// </summary>
        public class EngineModule :
            Script.poScriptEngineModuleBase
        {
            #region Properties

            /// <summary>
            /// Returns the same literal for every instance, so each module object reports one fixed
            /// identity.
            /// </summary>
            protected internal override string UniqueID
            {
                get { return "{9BD256B3-43DB-488C-8EAF-3F495FD88CA6}"; }
            }

            #endregion

            #region Constructors

            public EngineModule()
                : base()
            {
            }

            #endregion

            #region Methods

            #region Protected Methods

            /// <summary>
            /// Calls `base.Init` first so the base registrations exist before the hybrid-specific
            /// ones are added after them.
            /// </summary>
            protected override void Init()
            {
                base.Init();

                // This name is the one the default template reads; renaming it here without
                // editing the template leaves `sc$HybridServerScript` unresolved in the script.
                base.AddVariable(
                    "sc$HybridServerScript",
                    typeof(scHybridServerScript),
                    "Hybrid Server Script",
                    "Hybrid Server Script",
                    null
                );

                // The only registration here whose last argument is non-null.
                base.AddVariable(
                    "sc$EntityOperations",
                    typeof(Script.EntityOperations.scEntityOperations),
                    "Entity Operations",
                    "Entity Operations",
                    "EntityOperations"
                );

                // Passes null where the two calls above pass a `sc$` name, giving only the type
                // and descriptions; the result type below follows the same pattern.
                base.AddVariable(
                    null,
                    typeof(Script.EntityOperations.poEntityOperationParams),
                    null,
                    "Entity Operation Params",
                    null
                );

                base.AddVariable(
                    null,
                    typeof(Script.EntityOperations.poEntityOperationResult),
                    null,
                    "Entity Operation Result",
                    null
                );

                // Registers Newtonsoft.Json's `JTokenType` enum the same way, with a description
                // but no `sc$` variable name.
                base.AddVariable(
                    null,
                    typeof(Newtonsoft.Json.Linq.JTokenType),
                    "JToken Type",
                    "JToken Type",
                    null
                );

                // The master lookup and master filter definition types are registered with
                // identical text in the third and fourth arguments.
                base.AddVariable(
                    null,
                    typeof(poHybridMasterLookupDefinition),
                    "Master Lookup Definition",
                    "Master Lookup Definition",
                    null
                );

                base.AddVariable(
                    null,
                    typeof(poHybridMasterFilterDefinition),
                    "Master Filter Definition",
                    "Master Filter Definition",
                    null
                );

                // Like the entity params and result entries, the third argument is null here and
                // only the fourth carries a description.
                base.AddVariable(
                    null,
                    typeof(Script.Wrappers.scActionLogger),
                    null,
                    "Action Logger",
                    null
                );

            }

            #endregion

            #endregion
        }

        #endregion
    }

    #endregion
}
