using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.GlobalResources;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.Schema
{
    [Serializable]
    public class poSchemaDbTableFieldDisplayInfo : IDeserializationCallback
    {
        //ctor
        public poSchemaDbTableFieldDisplayInfo()
        {
            this.ControlType = poDbTableInfoControlType.Unknown;
            this.ProviderColumns = new List<poSchemaDbTableProviderColumnInfo>();
        }

        /// <summary>
        /// Defines the visibility of the field
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// defines the visibility of the grid field
        /// </summary>
        public bool GridVisible { get; set; }

        /// <summary>
        /// Text you want to display instead of the default language text
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Defines the control type of the input element
        /// </summary>
        public poDbTableInfoControlType ControlType { get; set; }

        /// <summary>
        /// WinClient: If the ControlType is one of the IpoLookupEditX then defines the provider
        /// Should the ProviderInfos of the Table or the Application used?
        /// </summary>
        public short? UseApplProvider { get; set; }

        /// <summary>
        /// Win Client: The Provider Name
        /// </summary>
        public string ProviderName { get; set; }

        /// <summary>
        /// Win Client: The fieldname, the LookupEdit handle as Id field. (return, i.e. can be different of set providerName.)
        /// </summary>
        public string ProviderReturnField { get; set; }


        /// <summary>
        /// Win Client: The fieldname, the LookupEdit display as Display field.
        /// </summary>
        public string ProviderDisplayField { get; set; }

        /// <summary>
        /// Win Client: The SQL to request the provider data
        /// </summary>
        public string ProviderSQL { get; set; }

        /// <summary>
        /// WinClient: The optional cache key
        /// </summary>
        public string ProviderCacheKey { get; set; }

        /// <summary>
        /// Win Client: The optional EditForm, if different to provider detector
        /// </summary>
        public string ProviderEditForm { get; set; }

        /// <summary>
        /// Win Client: The columnlist, if special formatting is requested.
        /// </summary>
        public List<poSchemaDbTableProviderColumnInfo> ProviderColumns { get; set; }

        /// <summary>
        /// Sould the ProviderInfos of the Table or the Application used?
        /// </summary>
        public short? WebUseApplProvider { get; set; }

        /// <summary>
        /// WebClient: The Provider Name
        /// </summary>
        public string WebProviderName { get; set; }

        /// <summary>
        /// The fieldname, the LookupEdit handle as Id field. (return, i.e. can be different of set providerName.)
        /// </summary>
        public string WebProviderReturnField { get; set; }


        /// <summary>
        /// The fieldname, the LookupEdit display as Display field.
        /// </summary>
        public string WebProviderDisplayField { get; set; }

        /// <summary>
        /// The SQL to request the provider data
        /// </summary>
        public string WebProviderSQL { get; set; }

        /// <summary>
        /// WebClient: The optional cache key
        /// </summary>
        public string WebProviderCacheKey { get; set; }

        /// <summary>
        /// WebClient: The optional EditForm, if different to provider detector
        /// </summary>
        public string WebProviderEditForm { get; set; }


        /// <summary>
        /// WebClient: The columnlist, if special formatting is requested.
        /// </summary>
        public List<poSchemaDbTableProviderColumnInfo> WebProviderColumns { get; set; }

        //internals
        void IDeserializationCallback.OnDeserialization(Object sender)
        {
            if (this.UseApplProvider == null)
            {
                if (
                   this.ControlType == poDbTableInfoControlType.LookUpEdit
                    || this.ControlType == poDbTableInfoControlType.LookUpMaster
                    || this.ControlType == poDbTableInfoControlType.LookUpTreeEdit
                    )
                {
                    this.UseApplProvider = 1;
                }
                else
                {
                    this.UseApplProvider = null;
                }
            }

            if (this.ProviderColumns == null)
            {
                this.ProviderColumns = new List<poSchemaDbTableProviderColumnInfo>();
            }
        }
    }

    [Serializable]
    public class poSchemaDbTableProviderColumnInfo
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public int? Width { get; set; }
    }

}
