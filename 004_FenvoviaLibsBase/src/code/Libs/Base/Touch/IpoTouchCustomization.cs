/*
 * Base class for per-station touch customization blobs kept in the poTouchCustomization table. It
 * receives its application context through IpoAppContextInit.Init, which must run before Get or
 * GetAllByStation because both read AppContext.Db. Get filters on six columns after filling in
 * defaults for a missing name, scope and keys, then decompresses the stored poData bytes.
 * GetAllByStation returns the rows for one station, and subclasses supply Save, Delete and
 * DeleteAllStation.
 */
using System;
using System.Data;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Touch
{
    internal abstract class DMLTouchCustomization : IpoAppContextInit, IpoTouchCustomization
    {
        private IpoAppContext _appContext;

        /// <summary>
        /// This explicit interface implementation is the only place the context is assigned,
        /// because the AppContext setter is private.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            this.AppContext = appContext;
        }

        public IpoAppContext AppContext
        {
            get { return _appContext; }
            private set { _appContext = value; }
        }

        public byte[] Get(string stationName, string scope, poTouchCustKind kind, string name, string key1, string key2)
        {
            Libs.Base.SqlOM.poSelectQuery select = new Libs.Base.SqlOM.poSelectQuery("poTouchCustomization");
            
            // Missing optional keys get fixed defaults: "default" for name, "Generic" for scope
            // and poSys.EmptyGUID for both keys. Rows stored with these values therefore match a
            // lookup that omits them; stationName gets no default.
            if (poSys.IsNull(name))
                name = "default";
            if (poSys.IsNull(scope))
                scope = "Generic";
            if (poSys.IsNull(key1))
                key1 = poSys.EmptyGUID;
            if (poSys.IsNull(key2))
                key2 = poSys.EmptyGUID;
 
            select.AddColumns("poData");
            select.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poStationName"), select.ParameterValue(stationName), Reeb.SqlOM.CompareOperator.Equal));
            select.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poScope"), select.ParameterValue(scope), Reeb.SqlOM.CompareOperator.Equal));
            // Kind is compared by its enum name, matching the string the subclass sends when
            // saving.
            select.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poKind"), select.ParameterValue(kind.ToString()), Reeb.SqlOM.CompareOperator.Equal));
            select.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poName"), select.ParameterValue(name), Reeb.SqlOM.CompareOperator.Equal));
            select.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poKey1"), select.ParameterValue(key1), Reeb.SqlOM.CompareOperator.Equal));
            select.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poKey2"), select.ParameterValue(key2), Reeb.SqlOM.CompareOperator.Equal));

            // Only one scalar value is read. When poSys.IsNull reports it as null, decompression
            // is skipped and the value is cast back unchanged.
            var buffer = AppContext.Db.SqlOmExecuteScalar(select);
            if (!poSys.IsNull(buffer))
                buffer = poSys.DecompressBuffer((byte[])buffer);
            return (byte[])buffer;
        }
        
        public abstract void Save(string stationName, string scope, poTouchCustKind kind, string name, string key1, string key2, short TS, byte[] data);

        public abstract void Delete(string stationName, string scope, poTouchCustKind kind, string name, string key1, string key2, short TS);

        /// <summary>
        /// Unlike Get, this applies no defaults, filters by station alone, and returns poData as
        /// stored, without decompressing it.
        /// </summary>
        public DataTable GetAllByStation(string stationName)
        {
            Libs.Base.SqlOM.poSelectQuery select = new Libs.Base.SqlOM.poSelectQuery("poTouchCustomization");

            select.AddColumns("poScope");
            select.AddColumns("poKind");
            select.AddColumns("poName");
            select.AddColumns("poKey1");
            select.AddColumns("poKey2");
            select.AddColumns("poData");
            select.AddColumns("poDefault");
            select.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poStationName"), select.ParameterValue(stationName), Reeb.SqlOM.CompareOperator.Equal));
            
            // The result is the first table of the result set, with the seven selected columns for
            // each row of the station.
            using (var ds = AppContext.Db.SqlOmExecuteResultSet(select))
            {
                return ds.Tables[0];
            }
        }

        public abstract void DeleteAllStation(string stationName);
    }
}
