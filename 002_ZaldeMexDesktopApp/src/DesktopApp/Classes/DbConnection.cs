/*
 * An abstract database connection holds host, database, credentials, product type, a lazily
 * computed numeric product version and a connection status. It saves them through the application
 * server whenever any property change is raised. Subclasses supply the connection string, the raw
 * version text, status checks and the SQL text builders. The version is only queried once the
 * status is OK, so a subclass must set the status before the version is read.
 */
using System;
using System.Collections.Generic;

using OI = ZaldeMex.DesktopApp.Interfaces;
using OM = ZaldeMex.DesktopApp.Models;
using Fenvovia.Libs.Base;
using System.Runtime.CompilerServices;
using EvriVex.Helpers.Classic;

namespace ZaldeMex.DesktopApp.Classes
{
    public abstract partial class DbConnection : NotifyPropertyChangedBase
    {
        public abstract string ConnectionString { get; }

        public abstract string Host { get; set; }
        public abstract string Database { get; set; }
        public abstract string Username { get; set; }
        public abstract string Password { get; set; }
        
        protected OM.ProductTypeEnum _productType;
        public OM.ProductTypeEnum ProductType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _productType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetField(ref _productType, value, () => ProductType);
            }
        }

        protected bool _productVersionIsCalculated;
        protected long? _productVersion;
        public long? ProductVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The flag is set before querying so later reads do not query again. An exception
                // clears it so the next read retries. A null result from FormatProductVersion
                // leaves the flag set, so that case is never retried.
                if (!_productVersion.HasValue && !_productVersionIsCalculated && _active == ConnectionStatusEnum.OK)
                {
                    _productVersionIsCalculated = true;
                    try
                    {
                        _productVersion = FormatProductVersion(GetProductVersion());
                    }
                    catch 
                    {
                        _productVersionIsCalculated = false;
                    }
                }
                return _productVersion;
            }
        }
        /// <summary>
        /// Of these values, only OK is tested here: it gates the version lookup and becomes the
        /// saved Active flag.
        /// </summary>
        public enum ConnectionStatusEnum
        {
            WrongConnection = 0,
            WrongProduct = 1,
            WrongEdition = 2,
            WrongVersion = 3,
            OK = 4,
        }
        protected ConnectionStatusEnum _active;
        public ConnectionStatusEnum Active
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _active; }
        }

        protected bool? _allowSync;
        public bool AllowSync
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A status that has never been set is reported as false; AllowSyncNullable exposes
                // the unset state.
                if (!_allowSync.HasValue) return false;
                return _allowSync.Value;
            }
        }
        public bool? AllowSyncNullable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowSync; }
        }

        public DbConnection()
        {

            // Every raised property change saves the whole setting, including changes made through
            // SetField such as ProductType. A null sync flag is saved as false.
            PropertyChanged += (a, c) => Save(AllowSync);
        }

        protected void Save(bool AllowSync)
        {
            // The raw _productVersion field is sent, not the lazy property, so it goes out as null
            // if the version has not been read yet.
            Helpers.AppHelper.AppContext.GetAppServer.MethodGetSingle<OM.ecDbSettingModel>("ZaldeMex", "ecCfgProfileDbSettings_SaveItem", new Dictionary<string, object>()
            {
                { "Host", Host },
                { "Database", Database },
                { "Username", Username },
                { "Password", Password },
                { "ProductCode", _productType },
                { "ProductVersion", _productVersion },
                { "Active", _active == ConnectionStatusEnum.OK },                    
                { "AllowSync", AllowSync },
            }, EvriVex.Helpers.Classic.Cache.CacheType.Nothing, 3600);
        }

        protected abstract string GetProductVersion();
        public abstract long GetDbSize();
        public abstract DbConnection Attach(OM.ecDbSettingModel setting, bool saveMode = true, bool checkIfActive = true);
        internal abstract bool CheckIfActive();
        internal abstract void UpdateStatus();
        
        


        /// <summary>
        /// The first three parts split on '.' or '-' are packed into one number: major as is, minor
        /// plus 1000, patch plus 100. For example "12.3.4" becomes "12" + "1003" + "104" =
        /// 121003104. This keeps ordering only while the minor part stays at four digits and the
        /// patch part at three. Any later parts are ignored.
        /// </summary>
        protected long? FormatProductVersion(string strProductVersion)
        {  
            string strMaskedVersion = null;
            string[] arrVersionParams = strProductVersion.Split('.', '-');
            // With fewer than three parts the masked string stays null, and Convert.ToInt64 of a
            // null string returns 0.
            if (arrVersionParams.Length >= 3)
                try
                {
                    strMaskedVersion = Convert.ToInt64(arrVersionParams[0]).ToString();
                    strMaskedVersion = strMaskedVersion + (Convert.ToInt64(arrVersionParams[1]) + 1000).ToString();
                    strMaskedVersion = strMaskedVersion + (Convert.ToInt64(arrVersionParams[2]) + 100).ToString();
                    
                }
                catch (OverflowException exstackOverflow){
                    Logging.Log(exstackOverflow);
                    return null;
                }
                catch (FormatException exstackFormat){
                    Logging.Log(exstackFormat);
                    return null;
                }
            return Convert.ToInt64(strMaskedVersion);
        }

        public abstract OI.IQuery GetQuery(string script, Dictionary<string, object> parameters = null, Dictionary<string, object> replaceparams = null);
        public abstract OI.IQuery GetQuery(string script, int timeout, Dictionary<string, object> parameters = null);

        


        public abstract string GetMinVersionQueryStatement(long fromVersion, string _minMaxTable);
        public abstract string GetMaxVersionQueryStatement(long fromVersion, string _minMaxTable);

        public abstract string GetEmptyDatasetQueryStatement();

        public abstract string ProcessStatementParams(string query);
        public abstract string ProcessStatementParamKeys(string key);

        public abstract string PaginateQuery(string originalQuery, string queryFilter, string orderByColumn, int iFrom, int iLength = 20);

        
    }
}
