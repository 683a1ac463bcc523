/*
 * Serves the current session's configuration: system-wide settings from the _DBSystemParams row,
 * the current user's poUsers record, that user's group ids and UI preferences, and a few extras
 * fetched on demand. Most properties call a private loader first, which fills an instance field
 * once and reuses it afterwards. Most getters return a fixed fallback when their source row is
 * absent. The user record also passes through a static cache shared by every instance, and writes
 * to it happen under the cache's SyncRoot. Init must supply the app context before members are
 * read, because the loaders and most getters query through it; Clear and ClearUserPreferences drop
 * loaded fields so the next read reloads them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Security.Principal;
using System.DirectoryServices;

using Reeb.SqlOM;

using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Store;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base
{
    namespace Helpers
    {
        public partial class poSystemParams : IpoAppContextInit
        {
            /// <summary>
            /// AuthenticationMode casts the stored poAuthenticationMode number straight to this
            /// enum and reports System when no system row is loaded.
            /// </summary>
            public enum poAuthenticationMode
            {
                System = 0,
                Windows = 1,
                Mixed = 2
            }

            /// <summary>
            /// DataChangesLogMode casts poDataChangesLogMode to this enum and falls back to None. A
            /// stored number outside 0..4 still casts, producing an enum value that has no named
            /// member.
            /// </summary>
            public enum poDataChangesLogMode
            {
                None = 0,
                LastChanges = 1,
                AllChanges = 2,
                LastChangeAndFields = 3,
                AllChangesAndFields = 4
            }

            public enum poMapTypeEnum
            {
                OpenStreet = 0,
                GoogleMaps = 1
            }

            /// <summary>
            /// Backed by the MasterFormEditMode preference. When preferences cannot be loaded, the
            /// null entry converts to 0, so MasterEditMode returns Default.
            /// </summary>
            public enum poMasterEditModeEnum
            {
                Default = 0,
                NewTab = 1,
                SameTab = 2
            }

            /// <summary>
            /// Backed by the SmartSearchData preference, which defaults to All (1) before the
            /// database row is applied. None makes SmartSearchUserProviders return null without
            /// deserializing anything.
            /// </summary>
            public enum poSmartSearchDataMode
            {
                None = 0,
                All = 1,
                UserPreferences = 2
            }

            public enum poMappingFieldType
            {
                String = 0,
                Integer = 1,
                Decimal = 2,
                DateTime = 3
            }

            /// <summary>
            /// SoundexMode casts the poSoundexMode column to this enum and falls back to Mode01
            /// when no system row is loaded.
            /// </summary>
            public enum poSoundexModeEnum
            {
                Mode01 = 0,
                Mode02 = 1,
                Mode03 = 2

            }

            /// <summary>
            /// Entry type for the static user caches. It carries only the DataSet returned by the
            /// poUsers query, so instances that resolve to the same entry can reuse one result.
            /// </summary>
            private class _SystemParamsCacheItem : poCacheItem
            {
                /// <summary>
                /// Stays null until _UserInfoLoad stores a query result. It is set back to null
                /// when that result held no rows, which makes the next load query again.
                /// </summary>
                public DataSet UserDataSet = null;
            }

            private static poCache<_SystemParamsCacheItem> _UserParamsCache = new poCache<_SystemParamsCacheItem>(200, TimeSpan.FromMinutes(10));
            /// <summary>
            /// Static, so it is shared by every poSystemParams instance. _UserInfoLoad looks up its
            /// entry with the app context and writes the entry's dataset under this cache's
            /// SyncRoot.
            /// </summary>
            private static poCache<_SystemParamsCacheItem> _UserInfoCache = new poCache<_SystemParamsCacheItem>(200, TimeSpan.FromMinutes(10));

            /// <summary>
            /// Set by Init. Every loader and most getters reach the database, the user id and the
            /// schema through it, so members read before Init hit a null reference.
            /// </summary>
            IpoAppContext _AppContext;
            /// <summary>
            /// Row of system-wide settings. Getters call _SystemParamsLoad before reading it, and
            /// most of them return a fixed fallback while it is still null; Clear sets it back to
            /// null.
            /// </summary>
            private DataRow _DBSystemParams = null;
            /// <summary>
            /// Current user's poUsers row, filled by _UserInfoLoad. It stays null when the user id
            /// matches no row, and the user getters then report false or "[None]".
            /// </summary>
            private DataRow _DBUserParams = null;
            /// <summary>
            /// Group ids as strings. _UserGroupsLoad builds the list once and Clear drops it.
            /// </summary>
            private List<string> _UserGroups = null;
            /// <summary>
            /// Maps a preference name to its raw value. It is null both before loading and after a
            /// failed load, and once filled only ClearUserPreferences resets it.
            /// </summary>
            private Dictionary<string, object> _UserPreferences = null;
            /// <summary>
            /// Created empty in the constructor, so Flags never returns null. The same dictionary
            /// is handed out on every read, so callers share it and can change it.
            /// </summary>
            private Dictionary<string, string> _Flags;
            /// <summary>
            /// Fetched lazily by GetPylonStoreUser and dropped by ClearPylonStoreUser.
            /// </summary>
            private poPylonStoreUserInfo _PylonStoreUserInfo;
            /// <summary>
            /// Filled on the first read of ExtensionMenus. No member here sets it back to null, so
            /// the list lives as long as the instance.
            /// </summary>
            List<poExtensionMenuInfo> _ExtensionMenus;

            /// <summary>
            /// The constructor is private, so only code inside poSystemParams can create instances.
            /// It leaves _AppContext unset; Init supplies it afterwards.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private poSystemParams()
            {
                _Flags = new Dictionary<string, string>();
            }

            /// <summary>
            /// Explicit interface implementation, reachable only through an IpoAppContextInit
            /// reference. It only stores the context and loads nothing, so every query waits until
            /// a member is first read.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            void IpoAppContextInit.Init(IpoAppContext appContext)
            {
                _AppContext = appContext;
            }

            /// <summary>
            /// Load user record to cache;
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void _UserInfoLoad()
            {
                // Work happens only while the row is missing. After a successful load, later calls
                // return at once without touching the cache.
                if (_DBUserParams == null)
                {
                    DataSet ds = null;
                    // The lambda supplies a fresh entry, with a null dataset, whenever
                    // GetOrCreateItem has to create one for this context.
                    _SystemParamsCacheItem cacheItem = _UserInfoCache.GetOrCreateItem(_AppContext, () =>
                    {
                        return new _SystemParamsCacheItem();
                    });

                    // A null dataset means no stored result exists, so poUsers is queried by the
                    // context's user id. Otherwise the cached rows are reused without a database
                    // round trip.
                    if (cacheItem.UserDataSet == null)
                    {
                        ds = _AppContext.GetService<IpoDb>().ExecuteResultSet("select * from poUsers where poid=@vid", new poDbCommandArgs("@vid", _AppContext.Info.UserID));

                        // The write uses the cache's SyncRoot, the same lock taken when the entry
                        // is emptied below.
                        lock (_UserInfoCache.SyncRoot)
                        {
                            cacheItem.UserDataSet = ds;
                        }
                    }
                    else ds = cacheItem.UserDataSet;

                    // Takes the first row and returns, leaving the dataset in the cache for later
                    // instances.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        _DBUserParams = ds.Tables[0].Rows[0];
                        return;
                    }

                    // No row for this user: the empty dataset is removed from the entry so the
                    // next call queries again instead of reusing an empty result. _DBUserParams
                    // stays null.
                    lock (_UserInfoCache.SyncRoot)
                    {
                        cacheItem.UserDataSet = null;
                    }
                }
            }

            /// <summary>
            /// User Groups Load
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void _UserGroupsLoad()
            {
                IpoDb db = _AppContext.GetService<IpoDb>();
                // The list is built once. Clear sets it to null, so the next read of UserGroups
                // runs the query again.
                if (_UserGroups == null)
                {
                    _UserGroups = new List<string>();

                    // Selects only poUsgrID from poUserGroups and adds one string per returned
                    // row.
                    poSelectQuery slogs = new poSelectQuery("poUserGroups");
                    slogs.Columns.Add(new SelectColumn("poUsgrID"));

                    // Administrators get no filter and so receive the poUsgrID of every row in
                    // poUserGroups; other users get only rows whose poUsrsID equals their user id.
                    // Reading IsAdministrator loads the user record first if needed.
                    if (!IsAdministrator)
                        slogs.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poUsrsID"), SqlExpression.Parameter(slogs.Args.AddValue(_AppContext.Info.UserID)), CompareOperator.Equal));

                    DataSet ds = db.SqlOmExecuteResultSet(slogs);

                    // dr[0] is the single selected column; ToString gives each id its text form.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                        _UserGroups.Add(dr[0].ToString());

                }
            }

            /// <summary>
            /// Gets system params stored in database table poSystemParams.
            /// </summary>
            public bool AllowUsersFormCstz
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    // Reads poAllowUsersFormCstz as a flag. Only the value 1 yields true, so 2 or
                    // any other number counts as false.
                    _SystemParamsLoad();
                    return Convert.ToInt16(_DBSystemParams["poAllowUsersFormCstz"]) == 1;
                }
            }

            /// <summary>
            /// Same 1-means-true rule as above, but returns false when no system row has been
            /// loaded.
            /// </summary>
            public bool AllowUsersBrowserCstz
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams == null) return false;

                    return Convert.ToInt16(_DBSystemParams["poAllowUsersBrowserCstz"]) == 1;
                }
            }

            /// <summary>
            /// Only a stored 1 enables this; a missing row gives false.
            /// </summary>
            public bool AllowUsersHotKeysCstz
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams == null) return false;

                    return Convert.ToInt16(_DBSystemParams["poAllowUsersHotKeysCstz"]) == 1;
                }
            }

            /// <summary>
            /// poGridCstzSaveAllOptions equal to 1 gives true; any other number gives false.
            /// </summary>
            public bool GridCustomizationSaveAll
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    return Convert.ToInt16(_DBSystemParams["poGridCstzSaveAllOptions"]) == 1;
                }
            }

            /// <summary>
            /// poAutoTransltForms equal to 1 gives true.
            /// </summary>
            public bool FormsCustomizationAutotranslate
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    return Convert.ToInt16(_DBSystemParams["poAutoTransltForms"]) == 1;
                }
            }

            /// <summary>
            /// False without a system row; otherwise true only when poArraysQuickInsert is 1.
            /// </summary>
            public bool ArraysQuickInsert
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams == null) return false;

                    return Convert.ToInt16(_DBSystemParams["poArraysQuickInsert"]) == 1;
                }
            }

            /// <summary>
            /// The numeric getters from here share one shape: load, read the column when the row
            /// exists, otherwise return a fixed fallback, which here is 100.
            /// </summary>
            public int MaxBrowserRecords
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt32(_DBSystemParams["poMaxBrowserRecords"]);

                    return 100;
                }
            }

            /// <summary>
            /// Falls back to 100 when there is no row, the same as MaxBrowserRecords.
            /// </summary>
            public int PageBrowserRecords
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt32(_DBSystemParams["poPageBrowserRecords"]);

                    return 100;
                }
            }

            /// <summary>
            /// Falls back to 10000 when no row is loaded.
            /// </summary>
            public int MaxLogRecords
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt32(_DBSystemParams["poMaxLogRecords"]);

                    return 10000;
                }
            }

            /// <summary>
            /// Returned as the raw Int16 rather than a bool; 0 when the row is absent.
            /// </summary>
            public Int16 BrowserShowAllRercs
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt16(_DBSystemParams["poBrowserShowAllRercs"]);

                    return 0;
                }
            }

            /// <summary>
            /// Raw Int16 from poTextFiltersPropRecords, or 100 without a row.
            /// </summary>
            public Int16 TextFiltersPropRecords
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt16(_DBSystemParams["poTextFiltersPropRecords"]);

                    return 100;
                }
            }

            /// <summary>
            /// Returns 1 when no system row is loaded, otherwise the stored Int16 unchanged.
            /// </summary>
            public Int16 AsyncEnabled
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt16(_DBSystemParams["poAsyncEnabled"]);

                    return 1;
                }
            }

            /// <summary>
            /// Falls back to 50 when no row is loaded.
            /// </summary>
            public int AsyncStorageUserMB
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt32(_DBSystemParams["poAsyncStorageUserMB"]);

                    return 50;
                }
            }

            /// <summary>
            /// Falls back to 3 when no row is loaded.
            /// </summary>
            public int AsyncMaxParPerUser
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt32(_DBSystemParams["poAsyncMaxParPerUser"]);

                    return 3;
                }
            }

            /// <summary>
            /// Falls back to 3 when no row is loaded, like AsyncMaxParPerUser.
            /// </summary>
            public int ParallelSlots
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt32(_DBSystemParams["poParallelSlots"]);

                    return 3;
                }
            }

            /// <summary>
            /// Falls back to 3 when no row is loaded.
            /// </summary>
            public int MaxPreviewRecords
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt32(_DBSystemParams["poMaxPreviewRecords"]);

                    return 3;
                }
            }

            /// <summary>
            /// Falls back to 2 when no row is loaded.
            /// </summary>
            public int AsyncStorageRecycleDays
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt32(_DBSystemParams["poAsyncStorageRecycleDays"]);

                    return 2;
                }
            }

            /// <summary>
            /// Raw Int16 from poViewersRunningAsync, or 1 without a row.
            /// </summary>
            public Int16 ViewersRunningAsync
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt16(_DBSystemParams["poViewersRunningAsync"]);

                    return 1;
                }
            }

            /// <summary>
            /// Maps the stored number to a name: 0 gives "Classic", 1 gives "Teams", 2 gives
            /// "Both". Any other number falls out of the switch to the final return, so a stored 5
            /// also reports "Both", the same as a missing row.
            /// </summary>
            public string StorageMode
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                    {
                        switch (Convert.ToInt32(_DBSystemParams["poStorageMode"]))
                        {
                            case 0: return "Classic";
                            case 1: return "Teams";
                            case 2: return "Both";
                        };
                    }

                    return "Both";
                }
            }

            /// <summary>
            /// The external storage string getters use Convert.ToString and yield String.Empty
            /// rather than null when no row is loaded.
            /// </summary>
            public string ExtStorageKind
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToString(_DBSystemParams["poExtStgKind"]);

                    return String.Empty;
                }
            }

            /// <summary>
            /// String.Empty when no row is loaded, otherwise poExtStgHost as text.
            /// </summary>
            public string ExtStorageFTPHost
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToString(_DBSystemParams["poExtStgHost"]);

                    return String.Empty;
                }
            }

            /// <summary>
            /// Null when no row is loaded or when poSys.IsNull reports the column empty; otherwise
            /// the stored number converted to int.
            /// </summary>
            public Nullable<int> ExtStorageFTPPort
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                    {
                        if (!poSys.IsNull(_DBSystemParams["poExtStgPort"]))
                            return Convert.ToInt32(_DBSystemParams["poExtStgPort"]);
                    }

                    return null;
                }
            }

            /// <summary>
            /// String.Empty without a row, otherwise poExtStgUser as text.
            /// </summary>
            public string ExtStorageFTPUser
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToString(_DBSystemParams["poExtStgUser"]);

                    return String.Empty;
                }
            }

            /// <summary>
            /// String.Empty without a row, otherwise poExtStgPass as text.
            /// </summary>
            public string ExtStorageFTPPAss
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToString(_DBSystemParams["poExtStgPass"]);

                    return String.Empty;
                }
            }

            /// <summary>
            /// String.Empty without a row, otherwise poExtStgMode as text.
            /// </summary>
            public string ExtStorageFTPMode
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToString(_DBSystemParams["poExtStgMode"]);

                    return String.Empty;
                }
            }

            /// <summary>
            /// String.Empty without a row, otherwise poExtStgSkey as text.
            /// </summary>
            public string ExtStorageSecretKey
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToString(_DBSystemParams["poExtStgSkey"]);

                    return String.Empty;
                }
            }

            /// <summary>
            /// String.Empty without a row, otherwise poExtStgDir as text.
            /// </summary>
            public string ExtStorageNetDir
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToString(_DBSystemParams["poExtStgDir"]);

                    return String.Empty;
                }
            }

            /// <summary>
            /// Runs _SystemParamsLoad before handing out _Flags, and returns that same instance
            /// each time.
            /// </summary>
            public Dictionary<string, string> Flags
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _SystemParamsLoad(); return _Flags; }
            }

            /// <summary>
            /// Falls back to 5 when no row is loaded.
            /// </summary>
            public Int16 SchedulerRepeatMinTime
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt16(_DBSystemParams["poSchMinRepTime"]);

                    return 5;
                }
            }

            public bool IsCalnenia
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    bool result = false;

                    // A matching environment domain name, compared in upper case, returns true
                    // before any flag lookup.
                    if (Convert.ToString(System.Environment.UserDomainName).ToUpper() == "DEVDOMAIN") return true;
                    // Otherwise the result is true only when Flags holds the fixed key and
                    // poSys.IsEquals matches its value with "HOME". Any exception from loading or
                    // comparing goes to poSys.SilentException and the result stays false.
                    try { result = Flags.ContainsKey("!@#$%^&*()1234567890CALNENIA") ? poSys.IsEquals(Flags["!@#$%^&*()1234567890CALNENIA"], "HOME") : false; }
                    catch (Exception ex) { poSys.SilentException(ex); }

                    return result;
                }
            }

            /// <summary>
            /// Needs the user row, then compares poUserName with "System" using ordinary
            /// case-sensitive string equality, so a stored "system" gives false.
            /// </summary>
            public bool IsSystemUser
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserInfoLoad(); return (_DBUserParams != null) && UserName == "System"; }
            }

            /// <summary>
            /// Requires a loaded user row whose poIsAdministrator equals 1; without a row the
            /// result is false.
            /// </summary>
            public bool IsAdministrator
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserInfoLoad(); return (_DBUserParams != null) && Convert.ToInt32(_DBUserParams["poIsAdministrator"]) == 1; }
            }

            /// <summary>
            /// Short-circuits: IsSystemUser is evaluated only when IsAdministrator is false. Both
            /// read the same loaded row.
            /// </summary>
            public bool IsAdministratorOrSystemUser
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return IsAdministrator || IsSystemUser; }
            }

            /// <summary>
            /// True only with a user row whose poWinAuthentication equals 1.
            /// </summary>
            public bool UserHasWinAuthentication
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserInfoLoad(); return (_DBUserParams != null) && Convert.ToInt32(_DBUserParams["poWinAuthentication"]) == 1; }
            }

            /// <summary>
            /// Returns "[None]" when the user id matched no poUsers record.
            /// </summary>
            public string UserName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _UserInfoLoad();
                    if (_DBUserParams != null)
                        return Convert.ToString(_DBUserParams["poUserName"]);

                    return "[None]";
                }
            }

            /// <summary>
            /// True only with a user row whose poBrowserSensData equals 1.
            /// </summary>
            public bool UserViewBrowserSensData
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserInfoLoad(); return (_DBUserParams != null) && Convert.ToInt32(_DBUserParams["poBrowserSensData"]) == 1; }
            }

            /// <summary>
            /// True only with a user row whose poAllowBrowserCstz equals 1.
            /// </summary>
            public bool UserCustomizeBrowser
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserInfoLoad(); return (_DBUserParams != null) && Convert.ToInt32(_DBUserParams["poAllowBrowserCstz"]) == 1; }
            }

            /// <summary>
            /// True only with a user row whose poAllowFormCstz equals 1.
            /// </summary>
            public bool UserCustomizeForm
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserInfoLoad(); return (_DBUserParams != null) && Convert.ToInt32(_DBUserParams["poAllowFormCstz"]) == 1; }
            }

            /// <summary>
            /// Casts the stored Int16 to the enum, or returns None without a row.
            /// </summary>
            public poDataChangesLogMode DataChangesLogMode
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return ((poDataChangesLogMode)Convert.ToInt16(_DBSystemParams["poDataChangesLogMode"]));

                    return poDataChangesLogMode.None;
                }
            }

            /// <summary>
            /// Casts the stored Int16 to the enum, or returns System without a row.
            /// </summary>
            public poAuthenticationMode AuthenticationMode
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return (poAuthenticationMode)Convert.ToInt16(_DBSystemParams["poAuthenticationMode"]);

                    return poAuthenticationMode.System;
                }
            }

            /// <summary>
            /// Casts poMapType to the enum, or returns OpenStreet without a row.
            /// </summary>
            public poMapTypeEnum MapType
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return (poMapTypeEnum)Convert.ToInt16(_DBSystemParams["poMapType"]);

                    return poMapTypeEnum.OpenStreet;
                }
            }

            /// <summary>
            /// Null without a row; otherwise the value passes through poSys.ConvertToStringOrNull.
            /// </summary>
            public string GMapApiKey
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return poSys.ConvertToStringOrNull(_DBSystemParams["poGMapApiKey"]);

                    return null;
                }
            }

            /// <summary>
            /// Casts poSoundexMode to the enum, or returns Mode01 without a row.
            /// </summary>
            public poSoundexModeEnum SoundexMode
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return (poSoundexModeEnum)Convert.ToInt16(_DBSystemParams["poSoundexMode"]);

                    return poSoundexModeEnum.Mode01;
                }
            }

            /// <summary>
            /// Falls back to 5000 when no row is loaded.
            /// </summary>
            public int MaxBatchProcessRecords
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt32(_DBSystemParams["poMaxBatchProcessRecords"]);

                    return 5000;
                }
            }

            /// <summary>
            /// &amp;&amp; short-circuits, so poSSASActive is read only when a row exists, and it
            /// must equal 1.
            /// </summary>
            public bool AnalysisServicesActive
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    return (_DBSystemParams != null) && ((Convert.ToInt16(_DBSystemParams["poSSASActive"])) == 1);
                }
            }

            /// <summary>
            /// Null fallback, unlike the external storage string getters, which return
            /// String.Empty.
            /// </summary>
            public string AnalysisServicesServer
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToString(_DBSystemParams["poSSASName"]);

                    return null;
                }
            }

            /// <summary>
            /// Null without a row; otherwise poSSASNamePrefix as text.
            /// </summary>
            public string AnalysisServicesNamePrefix
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToString(_DBSystemParams["poSSASNamePrefix"]);

                    return null;
                }
            }

            /// <summary>
            /// Null only when no system row is loaded; PasswordValidate then uses 4 as the minimum.
            /// </summary>
            public short? PasswordMinLength
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt16(_DBSystemParams["poPswMinLength"]);

                    return null;
                }
            }

            /// <summary>
            /// A value of 1 turns on the character class checks in PasswordValidate. Any other
            /// value, including the 0 fallback, skips them.
            /// </summary>
            public short PasswordComplexityCheck
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null)
                        return Convert.ToInt16(_DBSystemParams["poPswComplexityCheck"]);

                    return 0;
                }
            }

            /// <summary>
            /// Also checks that the column exists, because indexing a DataRow by a column its table
            /// lacks throws; such a table reports 0.
            /// </summary>
            public short PasswordAgeCheck
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null && _DBSystemParams.Table.Columns.Contains("poPswAgeCheck"))
                        return Convert.ToInt16(_DBSystemParams["poPswAgeCheck"]);

                    return 0;
                }
            }

            /// <summary>
            /// Null when no row is loaded or the column is empty; otherwise the stored number.
            /// </summary>
            public short? PasswordMaxDays
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null && !poSys.IsNull(_DBSystemParams["poPswAgeDays"]))
                        return Convert.ToInt16(_DBSystemParams["poPswAgeDays"]);

                    return null;
                }
            }

            /// <summary>
            /// Declared nullable, but a missing row and an empty column both yield 0, so callers
            /// never receive null.
            /// </summary>
            public short? MaxFailedLogins
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null && !poSys.IsNull(_DBSystemParams["poMaxFailedLogins"]))
                        return Convert.ToInt16(_DBSystemParams["poMaxFailedLogins"]);

                    return 0;
                }
            }

            /// <summary>
            /// Same pattern as MaxFailedLogins: 0 for a missing row or an empty column.
            /// </summary>
            public short? UserLockTime1
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null && !poSys.IsNull(_DBSystemParams["poUserLockTime1"]))
                        return Convert.ToInt16(_DBSystemParams["poUserLockTime1"]);

                    return 0;
                }
            }

            /// <summary>
            /// Same pattern as UserLockTime1, reading poUserLockTime2.
            /// </summary>
            public short? UserLockTime2
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    _SystemParamsLoad();
                    if (_DBSystemParams != null && !poSys.IsNull(_DBSystemParams["poUserLockTime2"]))
                        return Convert.ToInt16(_DBSystemParams["poUserLockTime2"]);

                    return 0;
                }
            }

            //
            // Password Validation
            //
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public poActionLogger PasswordValidate(String password)
            {
                // Errors accumulate in one logger, so every failing rule adds its own message
                // instead of stopping at the first.
                poActionLogger result = new poActionLogger();

                // Null, empty or whitespace-only input returns at once with a single error,
                // skipping the length and complexity rules.
                if (String.IsNullOrWhiteSpace(password))
                {
                    result.AddError("Password is empty.", null);
                    return result;
                }

                // Example: with no system row, minLength is 4 and the pattern becomes ".{4,}";
                // "abc" fails it and gets "Password has less than 4 characters.", while "abcd"
                // passes. PasswordMinLength is read twice, and each read goes through
                // _SystemParamsLoad.
                var minLength = PasswordMinLength.HasValue ? PasswordMinLength.Value : (short)4;
                // IsMatch looks for any run of minLength characters. "." does not match a newline,
                // so the run must lie within one line.
                Regex regex = new Regex(".{" + minLength + ",}");
                if (!regex.IsMatch(password))
                    result.AddError(
                        String.Format("Password has less than {0} characters.", minLength),
                        null);

                // Complexity rules run only when the stored setting is exactly 1.
                if (PasswordComplexityCheck == 1)
                {
                    Regex rDigit = new Regex("[0-9]+");
                    Regex rUpper = new Regex("[A-Z]+");
                    Regex rLower = new Regex("[a-z]+");
                    // Only characters listed in this class count as special; "~" is not among
                    // them, so "Abcd1~" still gets the special-character error.
                    Regex rSpcChr = new Regex("[!@#$%^&*()_+=\\[{\\]};:<>|./?,-]");

                    // Example: "abcd1!" passes the lower case, digit and special checks but fails
                    // the upper case one, so exactly one error is added here.
                    if (!rLower.IsMatch(password))
                        result.AddError("Password must contain a low case character.", null);

                    if (!rUpper.IsMatch(password))
                        result.AddError("Password must contain an upper case character.", null);

                    if (!rDigit.IsMatch(password))
                        result.AddError("Password must contain a number.", null);

                    if (!rSpcChr.IsMatch(password))
                        result.AddError("Password must contain a special character like @,#,$,%,&,*,!,- or _.", null);
                }

                // When every active rule passed, no AddError call was made on the returned logger.
                return result;
            }

            /// <summary>
            /// CLEAR CACHED INFO
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Clear()
            {
                // The timestamp is updated first, then the three lazily loaded fields are nulled.
                // _UserPreferences, _Flags, _PylonStoreUserInfo, _ExtensionMenus and the static
                // cache entry are left as they are, so a later user load can still be served from
                // the cached dataset.
                _AppContext.Info.TimeStamp = System.DateTime.Now; // force account data bounded to window reload;
                _DBSystemParams = null;
                _DBUserParams = null;
                _UserGroups = null;
            }

            /// <summary>
            /// CURRENT APP USER GROUPS
            /// </summary>
            public List<string> UserGroups
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    // Builds the group list on first read and returns the same list instance
                    // afterwards.
                    _UserGroupsLoad();
                    return _UserGroups;
                }
            }

            /// <summary>
            /// CLEAR CACHED INFO
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void ClearUserPreferences()
            {
                // Only preferences are dropped; the next preference getter reruns
                // _UserPreferencesLoad.
                _AppContext.Info.TimeStamp = System.DateTime.Now; // force account data bounded to window reload;
                _UserPreferences = null;
            }

            /// <summary>
            /// User Preferences Load
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void _UserPreferencesLoad()
            {
                if (_UserPreferences == null)
                {
                    // Defaults are set first, so any column absent from the table keeps these
                    // values; a successful query then overwrites them.
                    _UserPreferences = new Dictionary<string, object>();
                    _UserPreferences["EnterMoveNextControl"] = 0;
                    _UserPreferences["MenuType"] = 0;
                    _UserPreferences["RibbonType"] = 0;
                    _UserPreferences["ActionsBar"] = 0;
                    _UserPreferences["AskAppQuit"] = 1;
                    _UserPreferences["AllowBrowserSubQueries"] = 1;
                    _UserPreferences["SndxMasterSelector"] = 1;
                    _UserPreferences["SndxBrowser"] = 1;
                    _UserPreferences["ArrowsKeysInControls"] = 1;
                    _UserPreferences["MouseWheelInControls"] = 1;
                    _UserPreferences["MasterFormEditMode"] = 0;
                    _UserPreferences["QuickMenu"] = 1;
                    _UserPreferences["SmartSearchData"] = 1;
                    // No default list. A null here makes SmartSearchUserProviders return null.
                    _UserPreferences["SmartSearchProviders"] = null;
                    DataRow dr = null;
                    try
                    {
                        // First looks for the current user's own preferences row.
                        poSelectQuery slogs = new poSelectQuery("poUsersPreferences");
                        slogs.Columns.Add(new SelectColumn("*"));
                        slogs.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poUsrsID"), slogs.ParameterValue(_AppContext.Info.UserID), CompareOperator.Equal));
                        DataTable dt = _AppContext.Db.SqlOmExecuteResultSet(slogs).Tables[0];
                        // With no personal row, the query repeats with Guid.Empty's string form as
                        // the user id. If that also finds nothing, preferences are left null and
                        // every getter falls back to 0.
                        if (dt.Rows.Count == 0)
                        {
                            slogs = new poSelectQuery("poUsersPreferences");
                            slogs.Columns.Add(new SelectColumn("*"));
                            slogs.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poUsrsID"), slogs.ParameterValue(Guid.Empty.ToString()), CompareOperator.Equal));
                            dt = _AppContext.Db.SqlOmExecuteResultSet(slogs).Tables[0];
                            if (dt.Rows.Count == 0) { _UserPreferences = null; return; }
                        }
                        // Only the first matching row is applied. The catch below discards the
                        // defaults as well, leaving _UserPreferences null after any query error,
                        // so the next getter tries the load again.
                        dr = dt.Rows[0];
                    }
                    catch { _UserPreferences = null; return; }

                    if (dr != null)
                    {
                        // The four base columns are read without an existence check and copied as
                        // raw objects; the getters convert them later.
                        _UserPreferences["EnterMoveNextControl"] = dr["poEnterMoveNextControl"];
                        _UserPreferences["MenuType"] = dr["poMenuType"];
                        _UserPreferences["RibbonType"] = dr["poRibbonType"];
                        _UserPreferences["ActionsBar"] = dr["poActionsBar"];
                        // Example: poBrowserSubQueriesMode 1 with poAllowBrowserSubQueries 1
                        // stores 1, while mode 0 with allow 1 stores 0, because Convert.ToInt32 on
                        // the bool yields 1 or 0. Tables without poAllowBrowserSubQueries keep the
                        // default 1.
                        if (dr.Table.Columns.Contains("poAllowBrowserSubQueries"))
                            _UserPreferences["AllowBrowserSubQueries"] = Convert.ToInt32(Convert.ToInt32(dr["poBrowserSubQueriesMode"]) == 1 && Convert.ToInt32(dr["poAllowBrowserSubQueries"]) == 1);

                        if (Convert.ToInt16(dr["poEnterMoveNextControl"]) != -1)
                            _UserPreferences["EnterMoveNextControl"] = dr["poEnterMoveNextControl"];


                        // The remaining assignments are guarded by Columns.Contains because
                        // indexing a DataRow by a name its table lacks throws; missing columns
                        // keep the defaults set above.
                        if (dr.Table.Columns.Contains("poMenuType"))
                        {
                            _UserPreferences["MenuType"] = dr["poMenuType"];
                            _UserPreferences["RibbonType"] = dr["poRibbonType"];
                            _UserPreferences["ActionsBar"] = dr["poActionsBar"];
                        }

                        if (dr.Table.Columns.Contains("poAskAppQuit"))
                            _UserPreferences["AskAppQuit"] = dr["poAskAppQuit"];

                        // The two soundex settings are converted to int on load, while most other
                        // values stay as raw column objects.
                        if (dr.Table.Columns.Contains("poSndxMasterSelector"))
                            _UserPreferences["SndxMasterSelector"] = Convert.ToInt32(dr["poSndxMasterSelector"]);

                        if (dr.Table.Columns.Contains("poSndxBrowser"))
                            _UserPreferences["SndxBrowser"] = Convert.ToInt32(dr["poSndxBrowser"]);

                        if (dr.Table.Columns.Contains("poArrowsKeysInControls"))
                            _UserPreferences["ArrowsKeysInControls"] = dr["poArrowsKeysInControls"];

                        if (dr.Table.Columns.Contains("poMasterFormEditMode"))
                            _UserPreferences["MasterFormEditMode"] = dr["poMasterFormEditMode"];

                        if (dr.Table.Columns.Contains("poQuickMenu"))
                            _UserPreferences["QuickMenu"] = dr["poQuickMenu"];

                        if (dr.Table.Columns.Contains("poMouseWheelInControls"))
                            _UserPreferences["MouseWheelInControls"] = dr["poMouseWheelInControls"];

                        if (dr.Table.Columns.Contains("poMouseWheelInControls"))
                            _UserPreferences["MouseWheelInControls"] = dr["poMouseWheelInControls"];

                        // Replaces the default 1 with the stored search mode.
                        if (dr.Table.Columns.Contains("poSmartSearchData"))
                            _UserPreferences["SmartSearchData"] = dr["poSmartSearchData"];

                        // Stored as the raw column value; SmartSearchUserProviders uses it only
                        // when it is a byte array.
                        if (dr.Table.Columns.Contains("poSmartSearchProviders"))
                            _UserPreferences["SmartSearchProviders"] = dr["poSmartSearchProviders"];

                    }

                }
            }

            /// <summary>
            /// Preference getters use _UserPreferences?[...]. When the load left the dictionary
            /// null, the lookup yields null and Convert.ToInt16(null) returns 0. Here only 1 counts
            /// as true.
            /// </summary>
            public bool EnterMoveNextControl
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["EnterMoveNextControl"]) == 1; }
            }

            /// <summary>
            /// Any nonzero value counts as true, unlike EnterMoveNextControl: the default 1 gives
            /// true and a failed load gives false.
            /// </summary>
            public bool ArrowsKeysInControls
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["ArrowsKeysInControls"]) != 0; }
            }

            /// <summary>
            /// Same nonzero rule as ArrowsKeysInControls.
            /// </summary>
            public bool MouseWheelInControls
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["MouseWheelInControls"]) != 0; }
            }

            /// <summary>
            /// A non-null MainMenuType from the application schema overrides the user's choice;
            /// only when it is null is the MenuType preference used.
            /// </summary>
            public Int16 MenuType
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return (!poSys.IsNull(_AppContext.SchemaApplication.MainMenuType) ? _AppContext.SchemaApplication.MainMenuType.Value : Convert.ToInt16(_UserPreferences?["MenuType"])); }
            }

            /// <summary>
            /// Raw RibbonType preference as Int16, 0 when preferences are unavailable.
            /// </summary>
            public Int16 RibbonType
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["RibbonType"]); }
            }

            /// <summary>
            /// Defaults to 1 before the database row is applied, and to 0 if the load fails.
            /// </summary>
            public Int16 AskAppQuit
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["AskAppQuit"]); }
            }

            /// <summary>
            /// Holds the combined 1 or 0 computed during loading when both sub-query columns exist.
            /// </summary>
            public Int16 AllowBrowserSubQueries
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["AllowBrowserSubQueries"]); }
            }

            /// <summary>
            /// Stored as int during loading; Int16 here, default 1.
            /// </summary>
            public Int16 SndxMasterSelector
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["SndxMasterSelector"]); }
            }

            /// <summary>
            /// Stored as int during loading; Int16 here, default 1.
            /// </summary>
            public Int16 SndxBrowser
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["SndxBrowser"]); }
            }

            /// <summary>
            /// Raw ActionsBar preference as Int16, 0 when unavailable.
            /// </summary>
            public Int16 ActionsBar
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["ActionsBar"]); }
            }

            /// <summary>
            /// Edit mode could be: 1-NewTab, 2-Same Tab, 0-Default.
            /// </summary>
            public poMasterEditModeEnum MasterEditMode
            {
                // A stored 1 gives NewTab, 2 gives SameTab, and anything converting to 0 gives
                // Default.
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return (poMasterEditModeEnum)Convert.ToInt16(_UserPreferences?["MasterFormEditMode"]); }
            }

            /// <summary>
            /// Default 1 from the preset values; 0 when preferences are unavailable.
            /// </summary>
            public Int16 ShowQuickMenu
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return Convert.ToInt16(_UserPreferences?["QuickMenu"]); }
            }

            /// <summary>
            /// Casts the stored number to the enum; a failed load gives None.
            /// </summary>
            public poSmartSearchDataMode SmartSearchData
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { _UserPreferencesLoad(); return (poSmartSearchDataMode)Convert.ToInt16(_UserPreferences?["SmartSearchData"]); }
            }

            public List<string> SmartSearchUserProviders
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    // Reading SmartSearchData first also runs the preference load, so the
                    // dictionary is current before it is read below. A failed load gives None and
                    // returns null here.
                    if (SmartSearchData == poSmartSearchDataMode.None) return null;
                    // The as byte[] cast turns DBNull, a null entry or any non-array value into
                    // null.
                    var value = _UserPreferences?["SmartSearchProviders"] as byte[];
                    if (poSys.IsNull(value)) return null;
                    // Deserializes the byte array into a list of strings; the true argument is
                    // passed through to poSys.Deserialize unchanged.
                    return poSys.Deserialize<List<string>>((byte[])value, true);
                }
            }



            /// <summary>
            /// DataCernter Edition Tools
            /// </summary>
            public bool DataCenterToolsIsEnabled
            {
                // True only when the context's DataCenterType is NotAvailable; every other data
                // center type disables the tools.
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return _AppContext.Info.DataCenterType == poDataCenterType.NotAvailable; }
            }

            /// <summary>
            /// DataCernter Edition Tools
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void CheckDataCenterToolsIfEnabled()
            {
                // Guard for callers: it throws a system poException instead of returning a flag.
                if (!DataCenterToolsIsEnabled)
                    throw new poException(poExceptionType.System, "Not available in Datacenter Edition");
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public poPylonStoreUserInfo GetPylonStoreUser()
            {
                // Fetched once through poPylonStoreUserVerificator and reused. A null result is
                // not kept, so the next call fetches again.
                if (_PylonStoreUserInfo == null)
                    _PylonStoreUserInfo = poPylonStoreUserVerificator.GetPylonStoreUser(_AppContext);
                return _PylonStoreUserInfo;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void ClearPylonStoreUser()
            {
                // The next GetPylonStoreUser call fetches the user info again.
                _PylonStoreUserInfo = null;
            }

            public List<poExtensionMenuInfo> ExtensionMenus
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    if (_ExtensionMenus == null)
                    {
                        // Server contexts call the object method directly, while client contexts
                        // go through the proxy; both ask MenuExtensions for GetList. A null result
                        // leaves the field null, so the call repeats on the next read.
                        if (_AppContext.IsServer)
                            _ExtensionMenus = _AppContext.CallObjectMethod<List<poExtensionMenuInfo>>("Fenvovia", "MenuExtensions", "GetList");
                        else _ExtensionMenus = _AppContext.CallObjectProxyMethod<List<poExtensionMenuInfo>>("Fenvovia", "MenuExtensions", "GetList");
                    }

                    return _ExtensionMenus;
                }
            }

        }
    }
}
