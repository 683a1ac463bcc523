/*
 * Gives callers access to custom report definitions (lookup, listing by module and group or by
 * kind, save, delete, export and rights checks) by forwarding calls to the "CustomReports" object
 * under "Fenvovia" in the application context. poCustomReportBase stores the context handed to
 * Init, and that must run before any other call because every method reads AppContext.
 * poCustomReportClient goes through CreateObjectProxy and keeps single reports by ID in the
 * context cache, dropping an entry when that ID is saved or deleted. poCustomReportServer goes
 * through CreateObject and does no caching. Both answer UserHasRights locally for administrator or
 * system users.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Serializable description of one column in a lookup filter: the column name, its display
    /// caption and an optional width.
    /// </summary>
    [Serializable]
    public class poCustomReportLookupFilterColumns
    {
        public string Name { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// Nullable, so a column can carry no width at all rather than a zero width.
        /// </summary>
        public int? Width { get; set; }
    }

    /// <summary>
    /// Serializable pairing of a lookup result table with a list of caption strings; nothing here
    /// ties the caption count to the table's column count.
    /// </summary>
    [Serializable]
    public class poCustomReportLookupFilterView
    {
        public DataTable Result { get; set; }

        public List<string> Caption { get; set; }
    }

    /// <summary>
    /// Shared contract for both report access paths: it declares every report interface member as
    /// abstract and supplies the context holder the subclasses use.
    /// </summary>
    public abstract class poCustomReportBase : IpoCustomReport, IpoAppContextInit
    {

      #region IpoAppContextInit Members

      /// <summary>
      /// Set through Init or this setter; every subclass method dereferences it, so calling any of
      /// them while it is null throws NullReferenceException.
      /// </summary>
      public IpoAppContext AppContext { get; set; }

      public void Init(IpoAppContext appContext)
      {
        AppContext = appContext;
      }

      #endregion

      #region IpoCustomReport Members

      public abstract poCustomReportInfo Get(string ID);

      public abstract poCustomReportList GetByModuleAndGroup(string module,
        string group, bool getData);

      public abstract poCustomReportList GetByModule(string module, bool getData);

      public abstract poCustomReportList GetGridsByModule(string module,
        bool getData);

      public abstract poCustomReportList GetPivotsByModule(
        string module, bool getData);

      public abstract poCustomReportList GetReportsByModule(
        string module, bool getData);

      public abstract poCustomReportList GetKPIs(bool getData);


      public abstract poCustomReportList GetReports(bool getData);

      public abstract poCustomReportList GetDataExports(bool getData);

      public abstract poCustomReportList GetFormCustomData(bool getData);


      public abstract poActionLogger Save(poCustomReportInfo report);

      public abstract poActionLogger Delete(string ID);

      public abstract DataSet Export(List<string> IDs);

      public abstract bool UserHasRights(string ID);

      #endregion

    }

    /// <summary>Proxy to CustomReports business object</summary>
    /// <remarks>This class proxies all CustomReports object methods to business object.
    /// Additionally, it caches results for better performance.
    /// 
    /// It is used from outside.</remarks>
    public class poCustomReportClient : poCustomReportBase
    {

      /// <summary>
      /// Cache entry type wrapping one report, so the report can be stored as an IpoCacheItem. The
      /// type argument also lets Save and Delete clear report entries by type.
      /// </summary>
      private class CachedReport : IpoCacheItem
      {
        public poCustomReportInfo Report;
      }

      /// <summary>
      /// Looks the report up in the context cache under its ID and supplies a factory that fetches
      /// it remotely when the cache calls it. The Report taken from the cache entry is passed
      /// through poSys.CloneObject before it is returned.
      /// </summary>
      public override poCustomReportInfo Get(string ID)
      {
        // Null or empty IDs return null at once, so no cache lookup or remote call is made for
        // them.
        if (String.IsNullOrEmpty(ID)) return null;
        return poSys.CloneObject<poCustomReportInfo>(AppContext.Cache.Get<CachedReport>(ID, (appContext) =>
        {
          poCustomReportInfo rep;
          // Inside the factory, the proxy is opened only for the fetch and disposed before the
          // entry is built; a null result from the remote Get is still wrapped and handed back to
          // the cache.
          using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
            "CustomReports"))
          {
            rep = proxy.InvokeMethod<poCustomReportInfo>("Get", ID);
          }
          return new CachedReport
          {
            Report = rep
          };
        }).Report);
      }

      /// <summary>
      /// Uncached: each list call opens a fresh proxy and forwards module, group and getData
      /// unchanged, in that order. The using block disposes the proxy once the result is in hand,
      /// even if the call throws. The other list methods follow the same pattern.
      /// </summary>
      public override poCustomReportList GetByModuleAndGroup(string module,
        string group, bool getData)
      {
        using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<poCustomReportList>("GetByModuleAndGroup",
            module, group, getData);
        }
      }

      public override poCustomReportList GetByModule(string module, bool getData)
      {
        using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<poCustomReportList>("GetByModule", module,
            getData);
        }
      }

      public override poCustomReportList GetGridsByModule(string module,
        bool getData)
      {
        using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<poCustomReportList>("GetGridsByModule",
            module, getData);
        }
      }

      public override poCustomReportList GetPivotsByModule(
        string module, bool getData)
      {
        using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<poCustomReportList>("GetPivotsByModule",
            module, getData);
        }
      }

      public override poCustomReportList GetReportsByModule(
        string module, bool getData)
      {
        using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<poCustomReportList>("GetReportsByModule",
            module, getData);
        }
      }

      /// <summary>
      /// The module-free lists pass only getData; the remote object decides how it shapes the
      /// result.
      /// </summary>
      public override poCustomReportList GetKPIs(bool getData)
      {
        using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<poCustomReportList>(
            "GetKPIs", getData);
        }
      }

      public override poCustomReportList GetReports(bool getData)
      {
        using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<poCustomReportList>(
            "GetReports", getData);
        }
      }

      public override poCustomReportList GetDataExports(bool getData)
      {
        using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<poCustomReportList>(
            "GetDataExports", getData);
        }
      }

      public override poCustomReportList GetFormCustomData(bool getData)
      {
        using (var proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<poCustomReportList>(
            "GetFormCustomData", getData);
        }
      }

      /// <summary>
      /// Saves remotely first, then removes the cached entry whose key equals report.ID, so the
      /// next Get for that ID runs the factory again instead of returning the pre-save report.
      /// </summary>
      public override poActionLogger Save(poCustomReportInfo report)
      {
        using (var proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          var result = proxy.InvokeMethod<poActionLogger>("Save", report);

          // Runs only after InvokeMethod returns; if the save throws, the cached entry is kept.
          AppContext.Cache.Clear<CachedReport>((key, itm) => key == report.ID);

          return result;
        }
      }


      /// <summary>
      /// Same order as Save: delete remotely, then drop the cache entry keyed by this ID, so Get
      /// cannot serve a deleted report from the cache.
      /// </summary>
      public override poActionLogger Delete(string ID)
      {
        using (var proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          var result = proxy.InvokeMethod<poActionLogger>("Delete", ID);

          AppContext.Cache.Clear<CachedReport>((key, itm) => key == ID);

          return result;
        }
      }

      /// <summary>
      /// Not cached: the whole list of IDs goes to the remote Export as one argument, and its
      /// DataSet result is returned.
      /// </summary>
      public override DataSet Export(List<string> IDs)
      {
        using (var proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          var result = proxy.InvokeMethod<DataSet>("Export", IDs);
          return result;
        }
      }

      /// <summary>
      /// Administrator or system users get true without a remote call. Everyone else is answered by
      /// the remote UserHasRights for this ID, and the answer is not cached.
      /// </summary>
      public override bool UserHasRights(string ID)
      {
        if (AppContext.SystemParams.IsAdministratorOrSystemUser)
        {
          return true;
        }
        using (IpoObject proxy = AppContext.CreateObjectProxy("Fenvovia",
          "CustomReports"))
        {
          return proxy.InvokeMethod<bool>("UserHasRights",
            ID);
        }
      }
    }

    /// <summary>CustomReports functionality</summary>
    /// <remarks>It is not used from outside.</remarks>
    public class poCustomReportServer : poCustomReportBase
    {

      /// <summary>
      /// Unlike the client, there is no empty-ID guard and no cache. Every call creates the object,
      /// invokes the same-named method with the same arguments and disposes the object when the
      /// using block ends.
      /// </summary>
      public override poCustomReportInfo Get(string ID)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportInfo>("Get",
            ID);
        }
      }

      public override poCustomReportList GetByModuleAndGroup(string module,
        string group, bool getData)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportList>("GetByModuleAndGroup",
            module, group, getData);
        }
      }

      public override poCustomReportList GetByModule(string module, bool getData)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportList>("GetByModule",
            module, getData);
        }
      }

      public override poCustomReportList GetGridsByModule(string module,
        bool getData)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportList>("GetGridsByModule",
            module, getData);
        }
      }

      public override poCustomReportList GetPivotsByModule(
        string module, bool getData)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportList>("GetPivotsByModule",
            module, getData);
        }
      }

      public override poCustomReportList GetReportsByModule(
        string module, bool getData)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportList>("GetReportsByModule",
            module, getData);
        }
      }

      public override poCustomReportList GetKPIs(bool getData)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportList>(
            "GetKPIs", getData);
        }
      }

      public override poCustomReportList GetReports(bool getData)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportList>(
            "GetReports", getData);
        }
      }

      public override poCustomReportList GetDataExports(bool getData)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportList>(
            "GetDataExports", getData);
        }
      }

      public override poCustomReportList GetFormCustomData(bool getData)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poCustomReportList>(
            "GetFormCustomData", getData);
        }
      }


      /// <summary>
      /// This class reads and writes no cache, so saving here clears nothing.
      /// </summary>
      public override poActionLogger Save(poCustomReportInfo report)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poActionLogger>(
            "Save", report);
        }
      }

      public override poActionLogger Delete(string ID)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<poActionLogger>(
            "Delete", ID);
        }
      }

      public override DataSet Export(List<string> IDs)
      {
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<DataSet>(
            "Export", IDs);
        }
      }

      public override bool UserHasRights(string ID)
      {
        // Same shortcut as the client: administrator or system users are granted rights before any
        // object is created.
        if (AppContext.SystemParams.IsAdministratorOrSystemUser)
        {
          return true;
        }
        using (IpoObject obj = AppContext.CreateObject("Fenvovia",
          "CustomReports"))
        {
          return obj.InvokeMethod<bool>("UserHasRights",
            ID);
        }
      }
    }
}
