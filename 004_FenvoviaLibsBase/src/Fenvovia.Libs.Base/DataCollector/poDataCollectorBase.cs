/*
 * Defines two serializable result holders that wrap a DataSet, one of which also carries export
 * options, and an abstract base for nodes in a tree of collector tables. Init first stores the app
 * context, the owning collector and the parent table, then runs the PreInit and Init hooks in that
 * order. AddTable builds a child table of a given type, hands it this node's collector and
 * context, and appends it to Tables.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Fenvovia.Libs.Base.DataCollector
{
    [Serializable()]
    public class poDataCollectorResult
    {
        public DataSet Data { get; set; }
        public poDataCollectorResult()
        {
        }
    }

    [Serializable()]
    public class poDataCollectorExportResult
    {
        public DataSet Data { get; set; }
        public AppExports.poAppExportOptions ExportOptions { get; set; }
    }

    public abstract class poDataCollectorBase
    {
        protected internal const int TopLimitRecs = 1000;

        public Interfaces.IpoAppContext AppContext { get; protected set; }
        public poDataCollectorBase()
        {
            // Tables has a private setter, so this is the only list instance, and AddTable can
            // append to it at any time.
            Tables = new List<poDataCollectorTable>();
        }
        protected void Init(poDataCollector dataCollector, poDataCollectorTable parentDataTable, Interfaces.IpoAppContext appContext)
        {
            AppContext = appContext;
            DataCollector = dataCollector;
            ParentDataTable = parentDataTable;
            // The hooks run after the three properties are set, so overrides can read them;
            // PostInit is not called here.
            PreInit();
            Init();
        }
        internal virtual void PreInit() { }
        internal virtual void PostInit() { }
        protected virtual void Init() { }
        internal virtual void LoadInfoFromDatabase() { }
        internal virtual void InitPivotAreasFromSetRows() { }
        internal virtual void CheckIfDataExists() { }
        public List<poDataCollectorTable> Tables { get; private set; }
        public poDataCollector DataCollector { get; internal set; }
        public poDataCollectorTable ParentDataTable { get; internal set; }
        internal poDataCollectorTable AddTable<T>(poDataCollectorTable parentDataTable) where T : poDataCollectorTable
        {
            // Activator.CreateInstance<T> needs a parameterless constructor on T and throws
            // MissingMethodException without one.
            T table = Activator.CreateInstance<T>();
            // The child shares this node's collector and context, but its parent comes from the
            // argument and need not be this node.
            table.Init(DataCollector, parentDataTable, AppContext);
            Tables.Add(table);
            return table;
        }
    }
}
