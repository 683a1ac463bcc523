/*
 * Builds and serves a process-wide catalogue of types marked with framework attributes. It loads
 * every DLL under the application's Fenvovia and Apps folders inside a separate AppDomain, so the
 * scanned assemblies can be released with AppDomain.Unload afterwards. Scan first deletes leftover
 * files, then ScanAttributes has several threads hand DLL paths to a remote ScanWorker, which
 * reads attributes or a per-file cache and returns a serializable ScanResult. A single reader
 * thread merges those results into the shared lists and a case-insensitive key map, and duplicate
 * keys abort the scan. LoadApplications runs a smaller scan of the base libraries to find
 * application definitions. Once Scan has run, the Get and SchemaGetItems methods find items by
 * attribute type, domain and name, resolve their Type through a cache, and build instances with a
 * custom static factory or poSys.Create, optionally memoised in the caller's context cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Extensibility;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Config;

namespace Fenvovia.Libs.Base.Schema
{
    /// <summary>
    /// Define the SchemaManager singleton class of Fenvovia.
    /// This singleton class contains all the definitions of the framework. 
    /// All definitions are defined in assemblies associated with the application. 
    /// </summary>
    public class poSchemaManager
    {
        #region Static singleton

        /// <summary>
        /// Assigned once by the static constructor and never replaced; the private setter and
        /// private constructor keep other code from creating a second manager.
        /// </summary>
        static public poSchemaManager Instance { get; private set; }

        /// <summary>
        /// Static create class
        /// </summary>
        static poSchemaManager()
        {
            // The static constructor runs before the first use of any static member, so Instance
            // is ready by the time Scan or GetExtPreferences is reached.
            Instance = new poSchemaManager();
        }
        #endregion

        #region contructor
        /// <summary>
        /// Instantiate the poSchemaManager object. See static poSchemaManager.Instance.
        /// </summary>
        private poSchemaManager()
        {
            // Only the lock objects and lookup caches are created here. SchemaItems,
            // SortedSchemaItems and the other public lists stay null until ScanAttributes assigns
            // them, so the query methods need Scan to have run first.
            SchemaTypeCacheLocker = new object();
            CachedSchemaTypes = new SortedDictionary<string, Type>();
            SchemaGetSortedSchemaItemsLocker = new object();
            SchemaGetSortedSchemaItemsCache = new SortedDictionary<string, poSchemaItem>();
            SchemaCreateInstanceCache = new SortedDictionary<string, Delegate>();
            SchemaCreateInstanceCacheLocker = new object();
        }
        #endregion

        #region Properties
        /// <summary>
        /// List of all SchemaItems. 
        /// See poSchemaItem class.
        /// </summary>
        public List<poSchemaItem> SchemaItems { get; private set; }

        /// <summary>
        /// Sorted Dictionary Key=SchemaItems.
        /// </summary>
        public SortedDictionary<string, poSchemaItem> SortedSchemaItems { get; private set; }

        /// <summary>
        /// Customization functions on an installation (ID and description)
        /// </summary>
        public Dictionary<string, string> CustomizationItemsDescription { get; private set; }
        /// <summary>
        /// Data object collections found in the scanned assemblies.
        /// </summary>
        public List<poSchemaDataObjectCollection> Collections { get; private set; }

        /// <summary>
        /// Presenters found in the scanned assemblies.
        /// </summary>
        public List<poSchemaPresenter> Presenters { get; private set; }
        /// <summary>
        /// List of Security Controllers
        /// </summary>
        public List<Tuple<TypeDefDef, TypeDefDef>> SecurityControlers { get; private set; }
        #endregion

        #region Scanner

        #region TypeDefDef

        /// <summary>
        /// Convert from Type to TypeDefDef
        /// </summary>
        /// <param name="t">Type to convert</param>
        /// <returns>TypeDefDef</returns>
        public static TypeDefDef TypeToTypeDef(Type t)
        {
            // AssemblyName is the assembly file's name without extension, not its display name, so
            // TypeDefToType can load it back by short name; ClassUniqueName comes from
            // poSys.TypeFullNameToUniqueName.
            return new TypeDefDef()
            {
                AssemblyName = Path.GetFileNameWithoutExtension(t.Assembly.Location),
                ClassFullName = t.FullName,
                ClassName = t.Name,
                ClassUniqueName = poSys.TypeFullNameToUniqueName(t)
            };
        }

        /// <summary>
        /// Convert from TypeDefDef to Type
        /// </summary>
        /// <param name="t">TypeDefDef to convert</param>
        /// <returns>Type</returns>
        public static Type TypeDefToType(TypeDefDef t)
        {
            // Reverses TypeToTypeDef. Assembly.Load resolves the stored short name through normal
            // probing and any resolve handlers, and GetType returns null rather than throwing when
            // the class is not in that assembly.
            return Assembly.Load(t.AssemblyName).GetType(t.ClassFullName);
        }
        #endregion

        /// <summary>
        /// Delete the unused files, then read the Schema attributes of each assembly and fill the collections of the SchemaManager.
        /// Attributes can be : poRegisterSchemaItemAttribute, poExtensionAttribute, poPresenterAttribute ....
        /// </summary>
        /// <param name="processView"></param>
        /// <param name="appType"></param>
        internal void Scan(Action<string> processView, poApplicationType appType)
        {
            // Both steps run inside one timed log entry, with deletion strictly before the
            // attribute scan. Deletion failures are logged inside DeleteUnusedFiles and do not
            // stop the scan.
            poSys.WriteLog(poSysLogScale.Normal, () =>
            {
                DeleteUnusedFiles();

                ScanAttributes(processView, appType);
            }, "Read schema attributes");
        }


        /// <summary>
        /// Read the Schema attributes of each assemblies and return the list. Attributes can be : poSchemaApplicationAttribute
        /// </summary>
        /// <param name="processView"></param>
        /// <returns></returns>
        public List<poSchemaApplication> LoadApplications(Action<string> processView)
        {
            // Does not depend on Scan having run: Applications creates its own scan domain and
            // resolves types directly, so this can be called before SchemaItems exists.
            var appls = new List<poSchemaApplication>();

            poSys.WriteLog(poSysLogScale.Normal, () =>
            {
                appls = Applications(processView);
            }, "Read schema application attributes");

            return appls;
        }

        #region helpers

        /// <summary>
        /// Carries one assembly's findings out of the scan domain. Being [Serializable] and not a
        /// MarshalByRefObject, it is copied by value into the calling domain, and the same form is
        /// written to and read from the per-file cache.
        /// </summary>
        [Serializable]
        private class ScanResult
        {
            public List<poSchemaItem> SchemaItems;
            public List<poExtensionItem> ExtensionItems;
            public List<poSchemaAddInItem> AddInItems;
            public List<poSchemaDataObjectCollection> Collections;
            public List<poSchemaPresenter> Presenters;
            public List<Tuple<TypeDefDef, TypeDefDef>> SecurityControllers;
            public Dictionary<string, string> CustomizationItems;
            public ScanResult()
            {
                SchemaItems = new List<poSchemaItem>();
                ExtensionItems = new List<poExtensionItem>();
                AddInItems = new List<poSchemaAddInItem>();
                Collections = new List<poSchemaDataObjectCollection>();
                Presenters = new List<poSchemaPresenter>();
                SecurityControllers = new List<Tuple<TypeDefDef, TypeDefDef>>();
                CustomizationItems = new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Runs poZeusAssets.Instance.Check inside another AppDomain. Static singletons exist once
        /// per domain, so a new scan domain needs its own check before the ScanWorker is created in
        /// it.
        /// </summary>
        private class AssetsChecker : MarshalByRefObject
        {
            public void Check()
            {
                poZeusAssets.Instance.Check();
            }
        }
        /// <summary>
        /// Creates AssetsChecker in the target domain from this assembly and calls Check through
        /// the returned proxy, so the check runs on the far side.
        /// </summary>
        private void CheckAssetsInDomain(AppDomain domain)
        {
            ((AssetsChecker)domain.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName, typeof(AssetsChecker).FullName)).Check();
        }

        /// <summary>
        /// Merge the result of the scan of one assembly into the collections
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void MergeScanResult(ScanResult result, List<string> criticalErrors)
        {
            // Synchronized locks on the manager instance, so the reader thread and the final drain
            // loop in ScanAttributes never merge at the same time. A null result is ignored.
            if (result == null) return;

            foreach (var item in result.SchemaItems)
            {
                // The key is the upper-cased attribute full name, domain and name. For example, a
                // 'Foo.BarAttribute' item in domain 'Sales' named 'Order' becomes
                // 'FOO.BARATTRIBUTE;SALES;ORDER'. SchemaGetType<T> and Get<T,K> rebuild the same
                // form from typeof(T).FullName.
                var key = (item.AttributeFullName + ";" + item.Domain + ";" + item.Name).ToUpper();
                // A duplicate key is recorded but not rejected. The later item overwrites the
                // earlier one in the map, both stay in SchemaItems, and ScanAttributes throws once
                // all merges are done.
                if (SortedSchemaItems.ContainsKey(key))
                    criticalErrors.Add(key);
                SortedSchemaItems[key] = item;
            }

            SchemaItems.AddRange(result.SchemaItems);
            // Extension and add-in items go straight into the extension manager's lists rather
            // than into this class; the Items list is filtered again after the scan.
            poExtensionsManager.Instance.Items.AddRange(result.ExtensionItems);
            poExtensionsManager.Instance.AddInsItems.AddRange(result.AddInItems);
            Collections.AddRange(result.Collections);
            Presenters.AddRange(result.Presenters);
            SecurityControlers.AddRange(result.SecurityControllers);

            // Customization IDs coming from different assemblies overwrite each other without any
            // error, unlike duplicate schema keys.
            foreach (var item in result.CustomizationItems)
                CustomizationItemsDescription[item.Key] = item.Value;
        }

        /// <summary>
        /// Perform Scan Meta informations
        /// </summary>
        /// <remarks>
        /// All attributes are return in the Action
        /// </remarks>
        private void ScanAttributes(Action<string> processView, poApplicationType appType)
        {
            // Reports the phase before the long work starts. processView may be null, and every
            // later progress call checks for that.
            if (processView != null)
                processView("Scan Attributes");

            poSys.WriteLog(poSysLogScale.Normal, () =>
            {
                // Checks assets in this domain; the scan domain created below gets its own
                // separate check.
                poZeusAssets.Instance.Check();

                // Every public collection is replaced, as is poExtensionsManager.Instance.Items,
                // so a repeated Scan starts from empty lists instead of adding to the previous
                // results.
                SchemaItems = new List<poSchemaItem>();
                SortedSchemaItems = new SortedDictionary<string, poSchemaItem>();
                poExtensionsManager.Instance.Items = new List<poExtensionItem>();
                Collections = new List<poSchemaDataObjectCollection>();
                Presenters = new List<poSchemaPresenter>();
                SecurityControlers = new List<Tuple<TypeDefDef, TypeDefDef>>();
                CustomizationItemsDescription = new Dictionary<string, string>();

                // Ensures the SchemaCache folder exists. cacheDir, the ScanSchemaCache folder, is
                // handed to every ScanWorker call as the place where the per-DLL .dat files go.
                poSys.GetDirectoryAndCreate(poSysDirectoryType.SchemaCache);
                var cacheDir = poSys.GetDirectoryAndCreate(poSysDirectoryType.ScanSchemaCache);

                // Scanned assemblies are loaded into this separate domain so they are released by
                // AppDomain.Unload in the finally block instead of staying in the main domain.
                var appD = AppDomain.CreateDomain("Scan");
                CheckAssetsInDomain(appD);
                // Requests for satellite '.resources' assemblies return null, so the runtime falls
                // back to neutral resources without going through poZeusAssets. A name that fails
                // to parse is logged and then still passed to the resolver.
                appD.AssemblyResolve += (sender, args) =>
                {
                    try
                    {
                        if (new AssemblyName(args.Name).Name.EndsWith(".resources"))
                            return null;
                    }
                    catch (Exception resolveEx)
                    {
                        poSys.SilentException(resolveEx);
                    }

                    return poZeusAssets.Instance.AssemblyResolve(sender, args);
                };

                try
                {
                    ScanWorker worker = null;

                    try
                    {
                        // The worker lives in the scan domain. Every call on it crosses the domain
                        // boundary, and the ScanResult values it returns are copied back by value.
                        worker = (ScanWorker)appD.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName, typeof(ScanWorker).FullName);
                    }
                    catch (Exception ex)
                    {
                        // Only a FileNotFoundException triggers the retry. A second domain is
                        // created with an AppDomainSetup filled from the current domain's
                        // SetupInformation through PropertyCopy.Copy, and it gets the same asset
                        // check and resolver. Any other failure propagates, and the finally block
                        // still unloads the domain.
                        if (ex is FileNotFoundException)
                        {
                            var setup = new AppDomainSetup
                            {
                                ApplicationName = AppDomain.CurrentDomain.SetupInformation.ApplicationName
                            };
                            PropertyCopy.Copy<AppDomainSetup, AppDomainSetup>(AppDomain.CurrentDomain.SetupInformation, setup);
                            appD = AppDomain.CreateDomain("Scan", null, setup);
                            CheckAssetsInDomain(appD);
                            appD.AssemblyResolve += (sender, args) => poZeusAssets.Instance.AssemblyResolve(sender, args);

                            worker = (ScanWorker)appD.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName, typeof(ScanWorker).FullName);
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // Passes the caller thread's UI culture into the scan domain, so
                    // culture-dependent text produced there during the scan matches the caller's.
                    worker.SetCulture(Thread.CurrentThread.CurrentUICulture.ToString(), poApplication.ProfileOptimizationDir);

                    #region Define dlls to process based on framework info

                    List<string> dlls = new List<string>();

                    // Two layouts are accepted. When BaseDirectory has a Fenvovia folder, its
                    // top-level DLLs and every DLL under Apps at any depth are scanned; otherwise
                    // the same folders are looked for under bin. In either layout, a missing
                    // folder makes Directory.GetFiles throw.
                    if (Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fenvovia")))
                    {
                        dlls.AddRange(Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fenvovia"), "*.dll", SearchOption.TopDirectoryOnly));
                        dlls.AddRange(Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Apps"), "*.dll", SearchOption.AllDirectories));
                    }
                    else
                    {
                        dlls.AddRange(Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin", "Fenvovia"), "*.dll", SearchOption.TopDirectoryOnly));
                        dlls.AddRange(Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin", "Apps"), "*.dll", SearchOption.AllDirectories));
                    }

                    // Read once here on the calling thread and passed to each worker call, so
                    // every DLL is judged by the same extension flags.
                    var extPreferences = GetExtPreferences();

                    // Taken before the workers start removing entries from dlls, so the progress
                    // percentage is measured against the original total.
                    int dllsC = dlls.Count;

                    // Workers take paths from the front of this sorted list, so DLLs are started
                    // in path order, though their results can arrive in any order.
                    dlls = dlls.OrderBy(p => p).ToList();

                    poSys.CloneObject(dlls);

                    // cl is the hand-off queue between the scanning threads and the reader thread,
                    // guarded by the static scanResultsLocker. criticalErrors collects the
                    // duplicate schema keys found while merging.
                    var cl = new List<ScanResult>();
                    List<string> criticalErrors = new List<string>();
                    // Progress is reported on every fifth DLL. With 40 DLLs, the 5th gives 'Scan:
                    // 12% / name' (5*100/40 in integer division) and the 10th gives 25%.
                    int xPos = 5;

                    var resultReaderEvent = new AutoResetEvent(false);

                    int processorC;

                    // Thread count: with a debugger attached, ProcessorCount minus two but at
                    // least 2 (8 cores give 6, 2 cores give 2); otherwise ProcessorCount plus two
                    // (8 cores give 10).
                    if (poSys.DebuggerIsAttached)
                        processorC = (Environment.ProcessorCount - 2 <= 0 ? 2 : Environment.ProcessorCount - 2);
                    else
                        processorC = (Environment.ProcessorCount <= 0 ? 2 : Environment.ProcessorCount + 2);

                    var rd = new AutoResetEvent[processorC];
                    // The single reader thread drains cl one entry at a time, polling every
                    // millisecond, and signals resultReaderEvent when it exits. A merge error is
                    // logged and that entry is dropped.
                    poSys.ThreadRun(ThreadPriority.Highest, () =>
                    {
                        ScanResult e = null;

                        while (true)
                        {
                            e = null;

                            lock (scanResultsLocker)
                            {
                                if (cl.Count > 0)
                                {
                                    e = cl[0];
                                    cl.RemoveAt(0);
                                }
                            }

                            if (e != null)
                            {
                                try
                                {
                                    MergeScanResult(e, criticalErrors);
                                }
                                catch (Exception ex)
                                {
                                    poSys.SilentException(ex);
                                }
                            }

                            // Requiring e == null as well means the reader keeps draining after
                            // scanFinished is set, until one pass finds the queue empty.
                            if (scanFinished && e == null)
                                break;

                            System.Threading.Thread.Sleep(1);
                        }

                        resultReaderEvent.Set();
                    });

                    // One event per scanning thread. Each thread receives its own event as the
                    // state argument of poSys.ThreadRun and sets it when it runs out of files.
                    for (int i = 0; i < rd.Length; i++)
                    {
                        rd[i] = new AutoResetEvent(false);
                    }

                    // Each scanning thread repeatedly removes the first path from dlls under a
                    // lock and scans it, so no file is handed to two threads; it stops when the
                    // list is empty. A failure on one DLL is logged, and the loop moves on to the
                    // next one.
                    Action<object> doReadDlls = (ae =>
                    {
                        try
                        {
                            string currentFile = null;

                            do
                            {
                                currentFile = null;

                                lock (dlls)
                                {
                                    if (dlls.Count > 0)
                                    {
                                        currentFile = dlls[0];
                                        dlls.RemoveAt(0);
                                    }
                                }

                                if (string.IsNullOrWhiteSpace(currentFile)) break;

                                try
                                {
                                    if (processView != null)
                                    {
                                        // The count is only kept when processView is set, since it
                                        // serves nothing but the progress messages.
                                        scannedDllCount++;

                                        if ((scannedDllCount) % xPos == 0)
                                            processView(@"Scan: " + ((scannedDllCount) * 100 / dllsC).ToString() + @"% / " + Path.GetFileNameWithoutExtension(currentFile));
                                    }

                                    // The call crosses into the scan domain. The returned
                                    // ScanResult is queued for the reader rather than merged here,
                                    // which keeps merging off the scanning threads.
                                    var ccc = worker.ScanAssembly(currentFile, appType, cacheDir, useScanCache, extPreferences);

                                    lock (scanResultsLocker)
                                        cl.Add(ccc);
                                }
                                catch (Exception ex)
                                {
                                    poSys.SilentException(ex);
                                }
                            } while (currentFile != null);
                        }
                        catch (Exception ex)
                        {
                            poSys.SilentException(ex);
                        }

                        (ae as AutoResetEvent).Set();
                    });

                    for (int i = 0; i < rd.Length; i++)
                    {
                        poSys.ThreadRun(ThreadPriority.Highest, doReadDlls, rd[i]);
                    }

                    // Waits for every scanning thread before marking the scan finished; after that
                    // point no new result can be added to cl.
                    foreach (var ev in rd)
                    {
                        ev.WaitOne();
                    }

                    foreach (var ev in rd)
                    {
                        ev.Dispose();
                    }

                    // Set only after all scanning threads have stopped, so the reader cannot exit
                    // while a result is still being queued.
                    scanFinished = true;

                    resultReaderEvent.WaitOne();
                    resultReaderEvent.Dispose();

                    // Merges anything still left in cl after the reader has exited, through the
                    // same Synchronized merge.
                    for (int i = 0; i < cl.Count; i++)
                    {
                        try
                        {
                            MergeScanResult(cl[i], criticalErrors);
                        }
                        catch (Exception ex)
                        {
                            poSys.SilentException(ex);
                        }
                    }

                    #endregion

                    // Duplicate schema keys are fatal. The exception message lists each offending
                    // key, separated by blank lines, and the finally block still unloads the scan
                    // domain.
                    if (criticalErrors.Count > 0)
                    {
                        var s = "";

                        foreach (var e in criticalErrors)
                            s += e + Environment.NewLine + Environment.NewLine;

                        throw new Exception(s);
                    }

                    #region AddInItems

                    // Keeps only the extension items whose AddInID is a GUID string naming an
                    // add-in in poExtensionsManager.Instance.AddIns that accepts the item through
                    // AssemblyIsValid. Items without an AddInID, or naming an unknown add-in, are
                    // dropped from Items.
                    var addInItems = new List<poExtensionItem>();
                    foreach (var item in poExtensionsManager.Instance.Items)
                    {
                        if (item.AddInID != null)
                        {
                            var addIn = poExtensionsManager.Instance.AddIns.FirstOrDefault(p => p.ID.CompareTo(new Guid(item.AddInID)) == 0);
                            if (addIn != null)
                            {
                                if (!addIn.AssemblyIsValid(item)) continue;
                                addInItems.Add(item);
                            }
                        }
                    }
                    poExtensionsManager.Instance.Items = addInItems;

                    #endregion
                }
                finally
                {
                    // Unloads whichever domain appD last referred to, releasing the assemblies
                    // loaded for the scan.
                    AppDomain.Unload(appD);
                }
            }, "Application.Scan");
        }

        /// <summary>
        /// Perform Scan Meta of poSchemaApplicationAttribute
        /// </summary>
        /// <returns>Return a list of application</returns>
        private List<poSchemaApplication> Applications(Action<string> processView)
        {
            // A lighter scan limited to base-library DLLs. It finds poSchemaApplicationAttribute
            // items without filling any of the manager's collections.
            if (processView != null)
                processView("Read Application Attributes");

            var schemaApplications = new List<poSchemaApplication>();

            poSys.WriteLog(poSysLogScale.Normal, () =>
            {
                poZeusAssets.Instance.Check();

                poSys.GetDirectoryAndCreate(poSysDirectoryType.SchemaCache);
                var cacheDir = poSys.GetDirectoryAndCreate(poSysDirectoryType.ScanSchemaCache);

                var appD = AppDomain.CreateDomain("Scan Applications");
                CheckAssetsInDomain(appD);
                appD.AssemblyResolve += (sender, args) => poZeusAssets.Instance.AssemblyResolve(sender, args);

                try
                {
                    ScanWorker worker = null;

                    try
                    {
                        worker = (ScanWorker)appD.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName, typeof(ScanWorker).FullName);
                    }
                    catch (Exception ex)
                    {
                        if (ex is FileNotFoundException)
                        {
                            var setup = new AppDomainSetup
                            {
                                ApplicationName = AppDomain.CurrentDomain.SetupInformation.ApplicationName
                            };
                            PropertyCopy.Copy<AppDomainSetup, AppDomainSetup>(AppDomain.CurrentDomain.SetupInformation, setup);
                            appD = AppDomain.CreateDomain("Scan Applications", null, setup);
                            CheckAssetsInDomain(appD);
                            appD.AssemblyResolve += (sender, args) => poZeusAssets.Instance.AssemblyResolve(sender, args);

                            worker = (ScanWorker)appD.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName, typeof(ScanWorker).FullName);
                        }
                        else
                        {
                            throw;
                        }
                    }

                    worker.SetCulture(Thread.CurrentThread.CurrentUICulture.ToString(), poApplication.ProfileOptimizationDir);
                    string ee;

                    #region Define dlls to process based on framework info

                    var dlls = new List<string>();

                    // ee is reused for each candidate folder in turn. The one framework base
                    // library is taken from the Fenvovia folder, and only files ending in
                    // 'Libs.Base.dll' from Apps\Libs and Apps\Customs at any depth; when Apps\Libs
                    // or Apps\Customs is missing it is skipped.
                    ee = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fenvovia");

                    if (Directory.Exists(ee))
                    {
                        dlls.Add(Path.Combine(ee, "Fenvovia.Libs.Base.dll"));
                    }

                    ee = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Apps", "Libs");
                    if (Directory.Exists(ee))
                        dlls.AddRange(Directory.GetFiles(ee, "*Libs.Base.dll", SearchOption.AllDirectories));

                    ee = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Apps", "Customs");
                    if (Directory.Exists(ee))
                        dlls.AddRange(Directory.GetFiles(ee, "*Libs.Base.dll", SearchOption.AllDirectories));

                    // Up to ten DLLs are scanned in parallel. Applications are added to
                    // schemaApplications under a lock, so their order follows completion rather
                    // than the dlls list.
                    poSys.ParallelFor(0, dlls.Count, new ParallelOptions
                    {
                        MaxDegreeOfParallelism = 10
                    },
                    i =>
                    {
                        string currentFile = dlls[i];

                        try
                        {
                            // Uses the byte-array variant and deserializes in this domain. It
                            // always scans with the Explorer application type, which also picks
                            // that type's cache file, and keeps only items of
                            // poSchemaApplicationAttribute.
                            foreach (var item in poSys.Deserialize<ScanResult>(worker.ScanAssemblySerialized(currentFile, poApplicationType.Explorer, cacheDir, useScanCache, GetExtPreferences()), false).SchemaItems.Where(p => p.AttributeFullName == typeof(poSchemaApplicationAttribute).FullName).ToList())
                            {
                                // Get<T> accepts a null context only when T is
                                // poSchemaApplication, which is why no context is needed here.
                                var application = Get<poSchemaApplication>(item, null);

                                lock (schemaApplications)
                                    schemaApplications.Add(application);
                            }
                        }
                        catch (Exception ex)
                        {
                            poSys.SilentException(ex);
                        }
                    });

                    #endregion
                }
                finally
                {
                    AppDomain.Unload(appD);
                }
            }, "Application.Scan");

            return schemaApplications;
        }
        #endregion

        #region poUnusedFiles
        /// <summary>
        /// i counts retries. UnusedFiles.xml in the Temp folder lists paths relative to
        /// poSys.DiskDataFolder; each existing file is set to Archive, replacing attributes such as
        /// ReadOnly, and then deleted. If any delete fails, the routine waits two seconds and
        /// starts over from the XML, skipping files already gone; i running from 0 to 10 allows at
        /// most 11 attempts. The XML itself is deleted only after a full pass succeeds, so an
        /// unfinished list survives to the next run.
        /// </summary>
        private void DeleteUnusedFiles(int i = 0)
        {
            try
            {
                var f = Path.Combine(poSys.GetDirectoryAndCreate(poSysDirectoryType.Temp), "UnusedFiles.xml");
                if (!File.Exists(f)) return;
                var o = new poUnusedFiles();
                var serializer = new XmlSerializer(typeof(poUnusedFiles));

                using (var sr = new StreamReader(f))
                {
                    o = (poUnusedFiles)serializer.Deserialize(sr);
                }

                if (o != null && o.Files.Count > 0)
                {
                    foreach (var fn in o.Files)
                    {
                        try
                        {
                            var fx = Path.Combine(poSys.DiskDataFolder, fn);
                            if (!File.Exists(fx)) continue;
                            File.SetAttributes(fx, FileAttributes.Archive);
                            File.Delete(fx);
                        }
                        catch (Exception ex)
                        {
                            Thread.Sleep(2000);
                            if (i >= 10)
                            {
                                poSys.SilentException(ex);
                                return;
                            }

                            // The recursive call re-reads the list and does its own final cleanup,
                            // so this call returns instead of continuing the loop.
                            DeleteUnusedFiles(i + 1);
                            return;
                        }
                    }
                }
                File.SetAttributes(f, FileAttributes.Archive);
                File.Delete(f);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

        /// <summary>
        /// XmlElement on the list makes each path a repeated Files element directly under the root,
        /// with no wrapping list element.
        /// </summary>
        [Serializable]
        public class poUnusedFiles
        {
            [XmlElement(ElementName = "Files")]
            public List<string> Files { get; set; }
        }
        #endregion

        #region Hash Generator
        /// <summary>
        /// Create a hash for a file
        /// </summary>
        /// <param name="fname">Name of the file</param>
        /// <returns>The hash</returns>
        public string FileHash(string fname)
        {
            // Returns the 32-character uppercase hex MD5 of the content followed by the creation,
            // last-write and last-access tick counts, so identical bytes give a different string
            // once any of those timestamps changes.
            FileInfo fi = new FileInfo(fname);
            using (var fs = File.OpenRead(fname))
            {
                using (MD5 md5 = MD5.Create())
                {
                    return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", string.Empty) +
                    fi.CreationTime.Ticks.ToString() +
                    fi.LastWriteTime.Ticks.ToString() +
                    fi.LastAccessTime.Ticks.ToString();
                }
            }
        }
        #endregion

        #endregion

        #region GetMethods

        /// <summary>
        /// Get all instances of the attribute defined by T and return a List.
        /// </summary>
        /// <typeparam name="T">Attribute Type</typeparam>
        /// <returns>List poSchemaItems</returns>
        public List<poSchemaItem> SchemaGetItems<T>()
        {
            // A linear filter on the attribute's full name that returns a new list on each call;
            // it throws if Scan has not yet filled SchemaItems.
            return SchemaItems.Where(p => p.AttributeFullName == typeof(T).FullName).ToList();
        }

        /// <summary>
        /// Get all instances of the attribute defined by T using a filter and return a List.
        /// </summary>
        /// <typeparam name="T">Attribute Type</typeparam>
        /// <param name="filter">Filter func</param>
        /// <returns>List poSchemaItems</returns>
        public List<poSchemaItem> SchemaGetItems<T>(Func<poSchemaItem, bool> filter)
        {
            // A null filter behaves like the parameterless overload.
            if (filter != null)
                return SchemaItems.Where(p => p.AttributeFullName == typeof(T).FullName && filter(p)).ToList();
            return SchemaItems.Where(p => p.AttributeFullName == typeof(T).FullName).ToList();
        }

        /// <summary>
        /// Resolves and caches one Type per schema item ID under a lock, loading the assembly by
        /// the stored name. A null result is not cached, so an unresolvable item is looked up again
        /// on every call.
        /// </summary>
        public Type SchemaGetType(poSchemaItem schemaItem)
        {
            Type t = null;

            lock (SchemaTypeCacheLocker)
            {
                if (!CachedSchemaTypes.TryGetValue(schemaItem.ID, out t))
                {
                    t = Assembly.Load(schemaItem.AssemblyName).GetType(schemaItem.ClassFullName);

                    if (t != null)
                        CachedSchemaTypes[schemaItem.ID] = t;
                }
            }

            return t;
        }

        #region Get By Domain and Name

        /// <summary>
        /// Return a system type based on Attribute Type, the domain and the name.
        /// </summary>
        /// <typeparam name="T">The Attribute Type to search for</typeparam>
        /// <param name="domain">The domain of the item</param>
        /// <param name="name">The name of the item</param>
        /// <returns>Type</returns>
        public Type SchemaGetType<T>(string domain, string name)
        {
            poSchemaItem schemaItem = null;

            lock (SchemaGetSortedSchemaItemsLocker)
            {
                // The cache key uses the attribute type's GUID and the domain and name exactly as
                // given, while the fallback key is the upper-case form built by MergeScanResult.
                // So 'Sales'/'Order' and 'SALES'/'order' share one SortedSchemaItems entry but get
                // separate cache entries. A miss is cached as null, so later calls with the same
                // arguments throw without searching again.
                var key = typeof(T).GUID.ToString() + ";" + domain + ";" + name;

                if (!SchemaGetSortedSchemaItemsCache.TryGetValue(key, out schemaItem))
                {
                    var key2 = typeof(T).FullName.ToUpper() + ";" + domain.ToUpper() + ";" + name.ToUpper();
                    SortedSchemaItems.TryGetValue(key2, out schemaItem);
                    SchemaGetSortedSchemaItemsCache[key] = schemaItem;
                }
            }

            // The message upper-cases domain and name; domain 'Sales' and name 'Order' give
            // 'SALES;ORDER is null. ...'.
            if (schemaItem == null)
                throw new poException(poExceptionType.System,
                    (domain + ";" + name).ToUpper() + " is null. (Needs domain but not prefix!)");

            return SchemaGetType(schemaItem);
        }

        #endregion

        /// <summary>
        /// Get all items of Attribute T as List K.
        /// Each item is instantiate based on the schemaItem
        /// </summary>
        /// <param name="appContext">Context of execution</param>
        /// <typeparam name="T">Based Type of the attribute</typeparam>
        /// <typeparam name="K">Based Type of the object returned in the List</typeparam>
        /// <returns>List K</returns>
        public List<K> GetItems<T, K>(IpoAppContext appContext)
        {
            // Instances are built in SchemaItems order through Get<K>. appContext is therefore
            // required unless K is poSchemaApplication, and cacheable items may come from the
            // context cache.
            var result = new List<K>();

            foreach (var schemaItem in SchemaGetItems<T>())
            {
                result.Add(Get<K>(schemaItem, appContext));
            }

            return result;
        }

        /// <summary>
        /// Get all items of Attribute T as List K.
        /// Each item is instantiate based on the schemaItem
        /// </summary>
        /// <param name="methodFilterSchemaItems"></param>
        /// <param name="appContext">Context of execution</param>
        /// <typeparam name="T">Based Type of the attribute</typeparam>
        /// <typeparam name="K">Based Type of the object returned in the List</typeparam>
        /// <returns>List K</returns>
        public List<K> GetItems<T, K>(Func<List<poSchemaItem>, IEnumerable<poSchemaItem>> methodFilterSchemaItems, IpoAppContext appContext)
        {
            var result = new List<K>();

            // The filter receives the full list of T's items and may subset or reorder it; the
            // result follows the order it yields.
            foreach (var schemaItem in methodFilterSchemaItems(SchemaGetItems<T>()))
            {
                result.Add(Get<K>(schemaItem, appContext));
            }

            return result;
        }

        /// <summary>
        /// Get an item of Attribute T as object K.
        /// The object is instantiate based on the schemaItem
        /// </summary>
        /// <param name="domain">The domaine of the schema item</param>
        /// <param name="name">The name of the schema item</param>
        /// <param name="appContext">Context of execution</param>
        /// <param name="defaultIsValid">Return the default value when the item is not found</param>
        /// <typeparam name="T">Based Type of the attribute</typeparam>
        /// <typeparam name="K">Based Type of the object returned</typeparam>
        /// <returns>K</returns>
        private K Get<T, K>(string domain, string name, IpoAppContext appContext, bool defaultIsValid)
        {
            // Two ways to find the item. With a domain, the upper-case key from MergeScanResult is
            // used directly. Without one, appContext.Info.ApplicationName selects the application
            // registered under domain 'Global', and an item of attribute T is searched for whose
            // domain is among that application's Domains and whose name matches
            // case-insensitively. appContext is therefore required in the second case.
            var n = name;

            poSchemaItem schemaItem = null;

            lock (SchemaGetSortedSchemaItemsLocker)
            {
                // Blank-domain lookups are cached under 'Global;' plus the application name, so
                // two applications asking for the same name get separate entries. As in
                // SchemaGetType<T>, misses are cached as null.
                var key = string.IsNullOrWhiteSpace(domain) ? typeof(T).GUID.ToString() + ";Global;" + appContext.Info.ApplicationName + ";" + n : typeof(T).GUID.ToString() + ";" + domain + ";" + n;

                if (!SchemaGetSortedSchemaItemsCache.TryGetValue(key, out schemaItem))
                {
                    if (!string.IsNullOrEmpty(domain))
                    {
                        var key2 = typeof(T).FullName.ToUpper() + ";" + domain.ToUpper() + ";" + n.ToUpper();
                        SortedSchemaItems.TryGetValue(key2, out schemaItem);
                    }
                    else
                    {
                        // This nested call passes domain 'Global' and no context, so it takes the
                        // direct-key path and builds a poSchemaApplication, the one type Get<T>
                        // allows without a context. It re-enters the same lock, which Monitor
                        // permits on the same thread.
                        var app = Instance.Get<poSchemaApplicationAttribute, poSchemaApplication>("Global", appContext.Info.ApplicationName, null);
                        schemaItem = (from s in SchemaItems.AsParallel()
                                      where s.AttributeFullName == typeof(T).FullName && app.Domains.Contains(s.Domain) && s.Name.ToUpper() == n.ToUpper()
                                      select s).FirstOrDefault();
                    }
                    SchemaGetSortedSchemaItemsCache[key] = schemaItem;
                }
            }

            // GetOrDefault gets default(K) on a miss; Get passes the null item on to Get<K>.
            if (schemaItem == null && defaultIsValid)
                return default(K);
            return Get<K>(schemaItem, appContext);
        }

        /// <summary>
        /// Get an item of Attribute T as object K.
        /// The object is instantiate based on the schemaItem
        /// </summary>
        /// <param name="domain">The domaine of the schema item</param>
        /// <param name="name">The name of the schema item</param>
        /// <param name="appContext">Context of execution</param>
        /// <typeparam name="T">Based Type of the attribute</typeparam>
        /// <typeparam name="K">Based Type of the object returned</typeparam>
        /// <returns>K</returns>
        public K GetOrDefault<T, K>(string domain, string name, IpoAppContext appContext)
        {
            return Get<T, K>(domain, name, appContext, true);
        }

        /// <summary>
        /// Get an item of Attribute T as object K.
        /// The object is instantiate based on the schemaItem
        /// </summary>
        /// <param name="domain">The domaine of the schema item</param>
        /// <param name="name">The name of the schema item</param>
        /// <param name="appContext">Context of execution</param>
        /// <typeparam name="T">Based Type of the attribute</typeparam>
        /// <typeparam name="K">Based Type of the object returned</typeparam>
        /// <returns>K</returns>
        public K Get<T, K>(string domain, string name, IpoAppContext appContext = null)
        {
            // A null appContext only works when a domain is given and K is poSchemaApplication;
            // otherwise either the key build or Get<K> needs it.
            return Get<T, K>(domain, name, appContext, false);
        }

        #region CacheItem

        public class CacheItem : IpoCacheItem
        {
            /// <summary>
            /// Wraps any built instance so it can be stored through IpoCacheItem; Get&lt;T&gt;
            /// casts Value back to T.
            /// </summary>
            public object Value { get; set; }
        }

        #endregion

        /// <summary>
        /// Loads Extensions.Registration.json from the Extensions folder once per domain and keeps
        /// it in a static field. With no file, the result is an empty map, and ReadAssembly then
        /// skips every assembly carrying a poAppExtensionElementAttribute. Callers in this domain
        /// share one dictionary instance; passing it to the scan domain hands over a copy.
        /// </summary>
        public static Dictionary<string, bool> GetExtPreferences()
        {
            lock (extPreferencesLocker)
            {
                if (extPreferencesCache == null)
                {
                    extPreferencesCache = new Dictionary<string, bool>();
                    var configFile = new FileInfo(poSys.GetDirectoryFileName(poSysDirectoryType.Extensions, "Extensions.Registration.json"));
                    if (configFile.Exists)
                    {
                        extPreferencesCache = JsonConvert.DeserializeObject<Dictionary<string, bool>>(File.ReadAllText(configFile.FullName));
                    }
                }
            }

            return extPreferencesCache;
        }

        /// <summary>
        /// Get an item as object T.
        /// The object is instantiate based on the schemaItem
        /// </summary>
        /// <param name="schemaItem">The item of schema</param>
        /// <param name="appContext">Context of execution</param>
        /// <typeparam name="T">Based Type of the object returned</typeparam>
        /// <returns>T</returns>
        public T Get<T>(poSchemaItem schemaItem, IpoAppContext appContext)
        {
            // Only poSchemaApplication may be built without a context; every other type throws
            // here. The comparison is on the full type name, so a subclass of poSchemaApplication
            // still needs a context.
            if (poSys.IsNull(appContext) && (typeof(T).FullName != typeof(poSchemaApplication).FullName))
            {
                throw new poException(poExceptionType.System, "Required AppContext");
            }

            var t = SchemaGetType(schemaItem);

            // Instances are memoised only when a context with a cache is given and the item is
            // marked Cacheable. The key joins the requested type's full name and the item ID, for
            // example 'My.Ns.Foo.' followed by the ID, so asking for the same item as a different
            // type gives a separate entry.
            if (appContext != null && appContext.Cache != null && schemaItem.Cacheable)
            {
                var key = typeof(T).FullName + "." + schemaItem.ID;

                return (T)appContext.Cache.Get<CacheItem>(key, context =>
                {
                    return new CacheItem()
                    {
                        Value = InternalInstance<T>(schemaItem, t, context)
                    };
                }).Value;
            }

            return InternalInstance<T>(schemaItem, t, appContext);
        }

        T InternalInstance<T>(poSchemaItem schemaItem, Type t, IpoAppContext context)
        {
            // A CreateInstance value is a semicolon-separated triple. The first two parts go to
            // poSys.LoadType, and the third names a static method on that type, public or not,
            // that must fit Func<IpoAppContext, Type, object>, or CreateDelegate throws. Without a
            // CreateInstance value, poSys.Create<T> builds the instance.
            if (!string.IsNullOrEmpty(schemaItem.CreateInstance))
            {
                // Delegates are cached per schema item class and factory string. The lock is
                // released while the delegate is built, so two threads may both build one, and the
                // later store replaces an equivalent delegate.
                var key = schemaItem.GetType().GUID.ToString() + ";" + schemaItem.CreateInstance;

                Delegate m = null;

                lock (SchemaCreateInstanceCacheLocker)
                    SchemaCreateInstanceCache.TryGetValue(key, out m);

                if (m == null)
                {
                    var aa = schemaItem.CreateInstance.Split(';');
                    var mi = poSys.LoadType(aa[0], aa[1]).GetMethod(aa[2], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    m = Delegate.CreateDelegate(typeof(Func<IpoAppContext, Type, object>), mi);

                    lock (SchemaCreateInstanceCacheLocker)
                        SchemaCreateInstanceCache[key] = m;
                }

                // DynamicInvoke passes the context, then the type, and the returned object is cast
                // to T, which throws if the factory returns an object of another type.
                return (T)m.DynamicInvoke(context, t);
            }
            return poSys.Create<T>(t, context);
        }

        #endregion

        #region Statics

        /// <summary>
        /// Static, and it guards the cl hand-off queue shared by the scanning threads and the
        /// reader in ScanAttributes.
        /// </summary>
        static object scanResultsLocker = new object();
        private readonly object SchemaTypeCacheLocker;
        private readonly SortedDictionary<string, Type> CachedSchemaTypes;
        static object extPreferencesLocker = new object();
        static Dictionary<string, bool> extPreferencesCache = null;
        private readonly object SchemaGetSortedSchemaItemsLocker;
        private readonly SortedDictionary<string, poSchemaItem> SchemaGetSortedSchemaItemsCache;
        private readonly SortedDictionary<string, Delegate> SchemaCreateInstanceCache;
        private readonly object SchemaCreateInstanceCacheLocker;
        private bool useScanCache;
        /// <summary>
        /// Written by the scanning thread after all workers finish and read in the reader thread's
        /// loop; volatile makes the change visible to that thread.
        /// </summary>
        private volatile bool scanFinished;
        private volatile int scannedDllCount;
        #endregion

        #region ScanWorker
        /// <summary>
        /// Instantiated inside a scan AppDomain. As a MarshalByRefObject its methods run there, so
        /// the assemblies it loads stay in that domain and go away when the domain is unloaded.
        /// </summary>
        private class ScanWorker : MarshalByRefObject
        {
            string GetCacheFileName(string cacheDir, poApplicationType appType, string fileName)
            {
                // Builds 'Name.AppType.hash.dat' in cacheDir, where the MD5 covers the full path,
                // the framework version date and the file's UTC creation and last-write ticks. For
                // example, Apps\Sales.dll scanned for Explorer becomes 'Sales.Explorer.' plus that
                // hash plus '.dat'. Rebuilding, copying or moving the DLL changes the name, so an
                // older cache file is simply not found.
                return Path.Combine(
                    cacheDir, Path.GetFileNameWithoutExtension(fileName) +
                    "." + appType.ToString() + "." +
                    poSys.MD5HashFromString(fileName +
                    poSys.FrameworkVersionDate.ToShortDateString() + "." +
                    File.GetCreationTimeUtc(fileName).Ticks.ToString() + "." +
                    File.GetLastWriteTimeUtc(fileName).Ticks.ToString())) + ".dat";
            }
            public void SetCulture(string uiCulture, string profileOptimizationDir)
            {
                // Sets the UI culture of the calling thread in the scan domain, plus the defaults
                // for threads created there later. The default culture is taken from this thread's
                // current culture in the scan domain, not from the caller.
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(uiCulture);
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo(Thread.CurrentThread.CurrentUICulture.Name);
            }
            public ScanResult ScanAssembly(string fileName, poApplicationType appType, string cacheDir, bool useCache, Dictionary<string, bool> extPreferences)
            {
                ScanResult s;
                // The ScanResult goes back to the caller marshalled by value.
                ReadAssembly(out s, fileName, appType, cacheDir, useCache, extPreferences);
                return s;
            }
            public byte[] ScanAssemblySerialized(string fileName, poApplicationType appType, string cacheDir, bool useCache, Dictionary<string, bool> extPreferences)
            {
                ScanResult s;
                ReadAssembly(out s, fileName, appType, cacheDir, useCache, extPreferences);
                // Returns the result already serialized by poSys.Serialize; Applications turns it
                // back with poSys.Deserialize<ScanResult>.
                return poSys.Serialize(s, false);
            }
            public void PreloadAssembly(string fileName)
            {
                try
                {
                    // Loads the file into this domain and enumerates its exported types, which can
                    // pull in assemblies those types refer to; failures are only logged.
                    Assembly.UnsafeLoadFrom(fileName).GetExportedTypes();
                }
                catch (Exception ex)
                {
                    poSys.SilentException(ex);
                }
            }

            private void ReadAssembly(out ScanResult s, string fileName, poApplicationType appType, string cacheDir, bool useCache, Dictionary<string, bool> extPreferences)
            {
                // s is never null on return. An early return leaves it empty unless the cache
                // supplied it, and an exception during scanning leaves whatever was gathered
                // before it.
                s = new ScanResult();

                var fileNameToLoadCached = GetCacheFileName(cacheDir, appType, fileName);

                // A cache file that exists but cannot be read is logged, and the assembly is then
                // scanned afresh, which rewrites the file.
                if (useCache && File.Exists(fileNameToLoadCached))
                {
                    try
                    {
                        s = (ScanResult)poSys.Deserialize(File.ReadAllBytes(fileNameToLoadCached), false);
                        return;
                    }
                    catch (Exception ex)
                    {
                        poSys.SilentException(ex);
                    }
                }

                try
                {
                    var assm = Assembly.UnsafeLoadFrom(fileName);

                    // Outside web-client mode, an assembly is skipped unless it has exactly one
                    // TargetFrameworkAttribute whose parsed version reads '4.5.2', as in
                    // '.NETFramework,Version=v4.5.2'. A skipped assembly yields an empty result
                    // and no cache file.
                    if (!poSystemConfig.Instance.WebClient)
                    {
                        var f = assm.GetCustomAttributes(typeof(TargetFrameworkAttribute), true) as TargetFrameworkAttribute[];
                        if (f == null || f.Length != 1 || new FrameworkName(f[0].FrameworkName).Version.ToString() != "4.5.2")
                            return;
                    }

                    // An assembly marked with one poAppExtensionElementAttribute is scanned only
                    // when its Flag is present in extPreferences and set to true; an absent or
                    // false flag skips it. Assemblies without the attribute, or with more than
                    // one, are not filtered by this check.
                    var extAttFramework = assm.GetCustomAttributes(typeof(poAppExtensionElementAttribute), true) as poAppExtensionElementAttribute[];
                    if (extAttFramework != null && extAttFramework.Length == 1)
                    {
                        var flagResult = false;
                        if (!extPreferences.TryGetValue(extAttFramework[0].Flag, out flagResult))
                            return;
                        if (flagResult == false)
                            return;
                    }

                    // Only exported types are inspected, and only the attributes declared directly
                    // on each type, since inherit is false.
                    foreach (var t in assm.GetExportedTypes())
                    {
                        foreach (var attObj in t.GetCustomAttributes(false))
                        {
                            // A poRegisterSchemaItemAttribute becomes a schema item through
                            // CreateAndInit. Any other attribute is tested in turn as an
                            // extension, a presenter and a security controller, and a match is
                            // recorded in the list of that kind; unrecognised attributes are
                            // ignored.
                            var att = attObj as poRegisterSchemaItemAttribute;

                            if (att == null)
                            {
                                var ext = attObj as poExtensionAttribute;
                                if (ext != null)
                                {
                                    var extItem = ext.ToExtenstionItem(t);
                                    s.ExtensionItems.Add(extItem);
                                    continue;
                                }

                                if (attObj is poPresenterAttribute)
                                {
                                    // Open generic presenter types are skipped, since such a type
                                    // cannot be created without type arguments.
                                    if (t.ContainsGenericParameters) continue;

                                    var tx = new poSchemaPresenter()
                                    {
                                        AssemblyName = Path.GetFileNameWithoutExtension(t.Assembly.Location),
                                        ClassFullName = t.FullName,
                                        ClassName = t.Name,
                                        ClassUniqueName = poSys.TypeFullNameToUniqueName(t)
                                    };
                                    s.Presenters.Add(tx);

                                    continue;
                                }

                                var securityAtt = attObj as poSecurityObjectControllerAttribute;

                                // Security controller pairs are collected only when appType is the
                                // enum's default value; scans for any other application type drop
                                // them, and each type has its own cache file.
                                if (securityAtt != null && appType == default(poApplicationType))
                                {
                                    s.SecurityControllers.Add(new Tuple<TypeDefDef, TypeDefDef>(TypeToTypeDef(securityAtt.ObjectType), TypeToTypeDef(securityAtt.ControllerType)));
                                }

                                continue;
                            }

                            var si = att.CreateAndInit(t);
                            s.SchemaItems.Add(si);
                        }

                        // These subclass checks run for every exported type, whether or not it
                        // carried a recognised attribute.
                        if (t.IsSubclassOf(typeof(poSchemaAddIn)))
                        {
                            var addInItem = new poSchemaAddInItem
                            {
                                AssemblyName = Path.GetFileNameWithoutExtension(t.Assembly.Location),
                                ClassFullName = t.FullName
                            };

                            s.AddInItems.Add(addInItem);
                        }

                        if (t.IsSubclassOf(typeof(DataObjects.poDataObjectsCollection)) && !t.ContainsGenericParameters)
                        {
                            // Calls the collection's GetEntityType as a static method, with a null
                            // target and no arguments, searching the class hierarchy, then records
                            // both the collection type and the entity type it returns. A failure
                            // here ends the scan of this assembly in the catch below.
                            var tType = (Type)t.GetMethod("GetEntityType", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.InvokeMethod).Invoke(null, new object[] { });

                            s.Collections.Add(new poSchemaDataObjectCollection()
                            {
                                ColAssemblyName = Path.GetFileNameWithoutExtension(t.Assembly.Location),
                                ColClassFullName = t.FullName,
                                ColName = t.Name,
                                ObjAssemblyName = Path.GetFileNameWithoutExtension(tType.Assembly.Location),
                                ObjClassFullName = tType.FullName,
                                ObjName = tType.Name,
                            });
                        }

                        // Customization services with a parameterless constructor are instantiated
                        // here, in the scan domain, only to read ID and Description. A second
                        // service with the same ID in one assembly makes Dictionary.Add throw and
                        // ends this assembly's scan.
                        if (t.IsSubclassOf(typeof(poCustomizationService)) && t.GetConstructor(new Type[0]) != null)
                        {
                            var ssq = Activator.CreateInstance(t) as poCustomizationService;
                            s.CustomizationItems.Add(ssq.ID, ssq.Description);
                        }
                    }

                    // Only a scan that completed without an exception reaches this write. A failed
                    // cache write is logged, and the fresh result is still returned.
                    if (useCache)
                    {
                        try
                        {
                            File.WriteAllBytes(fileNameToLoadCached, poSys.Serialize(s, false));
                        }
                        catch (Exception ex)
                        {
                            poSys.SilentException(ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failure is printed to the console with the file name and all nested
                    // messages, then logged. s keeps what was gathered before the failure, and no
                    // cache file is written.
                    Console.WriteLine();
                    Console.WriteLine("************************ error dll ******************************");
                    Console.WriteLine(fileName);
                    Console.WriteLine(ex.GetAllMessages());
                    Console.WriteLine("*****************************************************************");
                    Console.WriteLine();

                    poSys.SilentException(ex);
                }
            }
        }
        #endregion

        #region TypeDefDef

        /// <summary>
        /// Define TypeDefDef
        /// </summary>
        [Serializable]
        public class TypeDefDef
        {
            /// <summary>
            /// Name of the module
            /// </summary>
            public string AssemblyName;

            /// <summary>
            /// Full class name including namespace
            /// </summary>
            public string ClassFullName;

            /// <summary>
            /// Simple class name
            /// </summary>
            public string ClassName;

            /// <summary>
            /// Unique name of the class
            /// </summary>
            public string ClassUniqueName;
        }
        #endregion
    }


}
