/*
 * Holds an application's schema: its identity, version numbers, database-sync hook names, menu,
 * flags and login domains, plus many virtual hooks whose defaults do nothing or return null, false
 * or an empty value for subclasses to override. Setup runs in two steps: the constructor allocates
 * MobileAppsVersion and SpecialFlags, and IpoInit.Init then fills version defaults, empty Flags
 * and Packages and every special flag before calling the overridable Init. LoginCore runs the
 * schema's own Login and then each add-in's Login. DbUpgradeMessages turns the
 * SyncDatabaseWarningsInfo string into a call on an object proxy, and only after
 * CurrentDatabaseVersion has read the database successfully.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Script;
using Fenvovia.Libs.Base.Reports;
using Fenvovia.Libs.Base.Extensibility;
using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Helpers.Others;
using System.ComponentModel;
using Fenvovia.Libs.Base.Helpers.MobileApps;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Schema
{
    /// <summary>
    /// Base schema that a concrete application derives from, overriding hooks such as Init, Login,
    /// BuildMetadataModel, SetWorkAreaArgs and the licensing members.
    /// </summary>
    public class poSchemaApplication : IpoInit
    {
        #region Inner Initializing

        /// <summary>
        /// Only the two collections and CheckDatabaseProduct are set here; every other default
        /// waits for IpoInit.Init, so until that call runs SpecialFlags is empty and Domains, Flags
        /// and Packages are null.
        /// </summary>
        public poSchemaApplication()
        {
            MobileAppsVersion = new Dictionary<short, poMobileAppsVersionDetails>();
            CheckDatabaseProduct = true;
            SpecialFlags = new SortedDictionary<poSchemaApplicationFlags, bool>();
        }

        /// <summary>
        /// An explicit interface implementation, so it can only be called through an IpoInit
        /// reference; the defaults are assigned before the virtual Init so an override can read or
        /// replace them.
        /// </summary>
        void IpoInit.Init()
        {
            LetterVersion = 'a';
            MajorVersion = 0;
            MinorVersion = 1;

            ProductID = "000";

            Flags = new Dictionary<Enum, object>();
            Packages = new List<Enum>();
            // DateTime.MinValue.Date is the default version date until a subclass sets a real one
            // through the protected setter.
            VersionDate = DateTime.MinValue.Date;
            CompactLeftBarVisible = true;
            CompactBarMenuVisible = true;

            // Gives every declared poSchemaApplicationFlags value an entry of true, so
            // CheckSpecialFlag finds a key for each declared flag after this point.
            foreach (var eFlag in ((poSchemaApplicationFlags[])Enum.GetValues(typeof(poSchemaApplicationFlags))))
            {
                SpecialFlags[eFlag] = true;
            }
            Init();
        }

        /// <summary>
        /// Creates a new Domains list holding only "Fenvovia"; an override that skips base.Init
        /// must assign Domains itself, because ExistInDomains enumerates it.
        /// </summary>
        protected virtual void Init()
        {
            Domains = new List<string>();
            Domains.Add("Fenvovia");
        }
        #endregion

        #region Properties

        public string Name { get; set; }

        public string DomainName { get; set; }

        public string AliasName { get; set; }

        public int DbVersion { get; set; }

        public List<string> Domains { get; set; }

        public string LoginMethod { get; set; }

        /// <summary>
        /// Property koji sadrzi metodu koja se poziva prije sinkronizacije baze!
        /// </summary>
        public string BeforeSyncDatabase { get; set; }

        /// <summary>
        /// Property koji sadrzi metodu koja se poziva poslije sinkronizacije baze!
        /// </summary>
        public string AfterSyncDatabase { get; set; }

        /// <summary>
        /// Property koji sadrzi metodu koja se poziva poslije parcijalne (jedne skripte) sinkronizacije baze!
        /// </summary>
        public string AfterSyncDatabasePartial { get; set; }

        public string ClientBeforeSyncDatabase { get; set; }

        public string ClientAfterSyncDatabase { get; set; }

        /// <summary>
        /// DbUpgradeMessages splits this on ';' and uses the first two parts as arguments to
        /// CreateObjectProxy and the third as the name of a method returning List&lt;string&gt;, so
        /// it needs at least three parts.
        /// </summary>
        public string SyncDatabaseWarningsInfo { get; set; }

        public int VersionNumber { get; set; }

        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public char LetterVersion { get; set; }

        public string DomainKey { get; set; }

        public int DomainLevel { get; set; }

        public string HelpFileName { get; set; }

        public string HelpDicFileName { get; set; }

        public short HelpFileType { get; set; }

        public string HtmlSchema { get; set; }

        public Dictionary<Enum, object> Flags { get; set; }

        public Dictionary<short, poMobileAppsVersionDetails> MobileAppsVersion { get; set; }

        public List<Enum> Packages { get; set; }

        protected string MainMenuSchema { get; set; }

        public bool CompactLeftBarVisible { get; set; }

        public bool CompactBarMenuVisible { get; set; }

        public short? MainMenuType { get; set; }

        /// <summary>
        /// A public field, not a property.
        /// </summary>
        public short ShowMessageOnChangeDate;

        public bool CheckDatabaseProduct { get; protected set; }

        /// <summary>
        /// Only this class can replace the dictionary; reads in CheckSpecialFlag lock on it.
        /// </summary>
        protected SortedDictionary<poSchemaApplicationFlags, bool> SpecialFlags { get; private set; }
        #endregion

        #region application constants
        /// <summary>
        /// Reads the integer stored under the posys key "Database Version", passed as a parameter;
        /// any exception is reported through poSys.SilentException and -1 is returned, so -1 means
        /// the value could not be read.
        /// </summary>
        public int CurrentDatabaseVersion(IpoAppContext appContext)
        {
            int iReturnValue = -1;
            try
            {
                iReturnValue = appContext.Db.ExecuteScalar<int>("select povalint from posys where pokey=@key",
                        new poDbCommandArgs("@key", "Database Version"));
            }
            catch (Exception e)
            {
                poSys.SilentException(e);
            }
            return iReturnValue;
        }

        public string Version
        {
            get
            {
                // Each of the first three numbers is padded to two digits, and DbVersion is offset
                // by 100000 so values from 0 to 899999 keep six digits; for example 3, 0, 1 and
                // DbVersion 42 give "03.00.01.100042".
                return VersionNumber.ToString("00") + "." +
                       MajorVersion.ToString("00") + "." +
                       MinorVersion.ToString("00") + "." +
                       (100000 + DbVersion).ToString();
            }
        }

        public string VersionAndLetter
        {
            get
            {
                // With the default letter 'a' the example above becomes "03.00.01.100042a".
                return Version + LetterVersion.ToString();
            }
        }
        #endregion

        #region metadata
        /// <summary>
        /// Pravi poDataMetadataModel
        /// </summary>
        protected virtual poDataMetadataModel BuildMetadataModel(IpoAppContext appContext)
        {
            return poSys.Create<poDataMetadataModel>(appContext);
        }

        /// <summary>
        /// No caching: each call goes through the virtual BuildMetadataModel, which by default
        /// creates a new model through poSys.Create.
        /// </summary>
        public poDataMetadataModel GetMetadataModel(IpoAppContext appContext)
        {
            return BuildMetadataModel(appContext);
        }        
        #endregion

        public virtual void InitAppContext(IpoAppContext appContext)
        {
        }

        /// <summary>
        /// Returns a new list on each call, so callers and overrides can add to it without
        /// affecting later calls.
        /// </summary>
        public virtual List<string> GetQuerySystemArguments()
        {
            List<string> reReturnValue = new List<string>();
            reReturnValue.Add("User");
            return reReturnValue;
        }

        #region report generator

        protected internal virtual void ParseQueryArgument(poDbParserResolve arg)
        {
        }

        public virtual string GetReportGeneratorKindCaption(string kind)
        {
            return kind;
        }

        public virtual void UsersChanged(IpoAppContext appContext)
        {
        }

        public virtual void UserGroupsChanged(IpoAppContext appContext)
        {
        }

        #endregion

        #region expression engine / script
        protected internal virtual void ScriptAddVariables(poScriptEngineModuleBase engineModule)
        {
        }
        #endregion

        #region workarea arguments
        /// <summary>
        /// Builds six built-in placeholders as tuples of token, localized caption from poRes and
        /// type name, then hands the list to SetWorkAreaArgs so a subclass can add or change
        /// entries before it is returned; a new list is built on each call.
        /// </summary>
        public List<Tuple<string, string, string>> GetWorkAreaArgs()
        {
            List<Tuple<string, string, string>> returnValue = new List<Tuple<string, string, string>>();
            returnValue.Add(new Tuple<string, string, string>("[PageNo]",
                                                              poRes.ws_PageNo, "System.String"));
            returnValue.Add(new Tuple<string, string, string>("[RepDate]", 
                                                              poRes.ws_RepDate, "System.String"));
            returnValue.Add(new Tuple<string, string, string>("[RepTimeS]", 
                                                              poRes.ws_RepTimeS, "System.String"));
            returnValue.Add(new Tuple<string, string, string>("[RepTimeL]", 
                                                              poRes.ws_RepTimeL, "System.String"));
            returnValue.Add(new Tuple<string, string, string>("[RepDateTime]", 
                                                              poRes.ws_RepDateTime, "System.String"));
            returnValue.Add(new Tuple<string, string, string>("[Filters]", 
                                                              poRes.ws_Filters, "System.String"));
            SetWorkAreaArgs(returnValue);
            return returnValue;
        }

        protected virtual void SetWorkAreaArgs(List<Tuple<string, string, string>> arguments)
        {
        }

        /// <summary>
        /// The default knows no value for any key and returns null.
        /// </summary>
        public virtual object GetWorkAreaArgValue(string key)
        {
            return null;
        }
        #endregion

        #region reports general
        public virtual bool ReportsCanFiscalPrint()
        {
            return false;
        }

        public virtual poReportFiscalParams GetFiscalParamsForReports()
        {
            return null;
        }

        public virtual bool ReportsCanAddToScheduler()
        {
            return false;
        }

        public virtual string ReportGetSchedulerTask(poReportKind repKind)
        {
            return null;
        }

        public virtual string ReportEmailAction()
        {
            return null;
        }

        public virtual string ProtocolAction()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Walks Domains and returns true at the first entry that String.Compare, case-sensitive
        /// and culture-aware, finds equal to domain; an empty list gives false.
        /// </summary>
        public bool ExistInDomains(string domain)
        {
            foreach (string curDom in Domains)
            {
                if (String.Compare(curDom, domain) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void AfterClientLogin(IpoAppContext appContext)
        {
        }

        public virtual void ExplorerLoginCompleted(IpoAppContext appContext)
        {
        }

        public virtual List<Tuple<int, string, DateTime, DateTime>> GetBussinessPeriods()
        {
            return null;
        }

        public virtual Dictionary<string, string> GetApplicationLanguages(IpoAppContext appContext)
        {
            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void MergeAppContexts(IpoAppContext serverAppContext, IpoAppContext clientAppContext)
        {
        }

        /// <summary>
        /// The default work date is the current local time, including its time of day.
        /// </summary>
        public virtual DateTime SessionWorkDate(IpoAppContext appContext)
        {
            return DateTime.Now;
        }

        #region License
        public virtual bool IsLicensed
        {
            get
            {
                return false;
            }
        }

        public virtual void ProcessLicense(poLicenseStorage storage, poActivationResponse actResponse)
        {
        }

        /// <summary>
        /// By default every serial number is accepted, whatever the subcategory.
        /// </summary>
        public virtual bool IsValidSerialNumber(string serial, string subCategory)
        {
            return true;
        }

        public virtual void CheckLicense()
        {
        }
        #endregion

        /// <summary>
        /// The schema's own Login runs first; then every add-in known to poExtensionsManager
        /// receives the same appContext, with the loop wrapped in poSys.ExtensionCall.
        /// </summary>
        public void LoginCore(IpoAppContext appContext)
        {
            Login();
            poSys.ExtensionCall(() =>
                {
                    foreach (poSchemaAddIn item in poExtensionsManager.Instance.AddIns)
                    {
                        item.Login(appContext);
                    }
                });
        }
        
        protected virtual void Login()
        {
        }

        public virtual void LoginCalneniaInfos()
        {
        }

        public virtual void Logout()
        {
        }

        public string ProductID { get; protected set; }

        public DateTime VersionDate { get; protected set; }

        #region poAction
        protected internal virtual void ActionInvoked(poAction action)
        {
        }
        #endregion

        public virtual Image ApplicationImage()
        {
            return null;
        }

        public virtual void ShowProcessesItem(poProcessesStorageItem item)
        {
        }

        public virtual void AfterDeleteProcessItem(poProcessesStorageItem item)
        {
        }

        public virtual void AfterDeleteAllProcesses()
        {
        }

        public virtual string UpdateURL()
        {
            return null;
        }

        public virtual string ExlorerEnvKey
        {
            get { return "Explorer"; }
        }

        public virtual string SingleCaption
        {
            get { return null; }
        }

        /// <summary>
        /// The default does not handle the incompatibility (returns false) and asks for the
        /// explorer to be closed.
        /// </summary>
        public virtual bool IncompatibleAppDbException(out bool closeExplorer)
        {
            closeExplorer = true;
            return false;
        }

        public virtual bool IsBeta
        {
            get { return false; }
        }

        /// <summary>
        /// Reads the warnings string and database version through appContext.SchemaApplication
        /// rather than through this instance, and returns an empty list when the string is null or
        /// empty or the version read gives -1.
        /// </summary>
        public List<string> DbUpgradeMessages(IpoAppContext appContext)
        {
            List<string> retVal = new List<string>();
            if (!String.IsNullOrEmpty(appContext.SchemaApplication.SyncDatabaseWarningsInfo) && appContext.SchemaApplication.CurrentDatabaseVersion(appContext) != -1)
            {
                string[] arr = appContext.SchemaApplication.SyncDatabaseWarningsInfo.Split(';');
                // The using block disposes the proxy once the method has been invoked, even if the
                // invocation throws.
                using (IpoObject tmp = appContext.CreateObjectProxy(arr[0], arr[1]))
                {
                    retVal = tmp.InvokeMethod<List<string>>(arr[2]);
                }
            }
            return retVal;
        }

        public virtual void AfterGetLicense(IpoAppContext appContext)
        {
        }

        /// <summary>
        /// Returns the protected MainMenuSchema, which stays null unless a subclass assigns it.
        /// </summary>
        public virtual string MainMenu(IpoAppContext appContext)
        {
            return MainMenuSchema;
        }

        /// <summary>
        /// The default ignores mode and extras and passes the user name and password through
        /// unchanged.
        /// </summary>
        public virtual void ResolverUserNamePassword(IpoAppContext appContext, int mode, string userName, string password, string extras, out string origUserName, out string origPassword)
        {
            origUserName = userName;
            origPassword = password;
        }

        public virtual List<string> DefaultSearchProviders()
        {
            return new List<string>();
        }

        /// <summary>
        /// Reads under a lock on SpecialFlags; a flag with no entry, for example before
        /// IpoInit.Init has run, makes the indexer throw KeyNotFoundException.
        /// </summary>
        public bool CheckSpecialFlag(poSchemaApplicationFlags flag)
        {
            lock (SpecialFlags)
            {
                return SpecialFlags[flag];
            }
        }
    }
}
