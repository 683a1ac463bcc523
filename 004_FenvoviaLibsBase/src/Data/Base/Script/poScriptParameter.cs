/*
 * Describes one script parameter as a serializable record: its order, name, caption, input control
 * type, provider name, an optional custom filter item, and short values for visibility,
 * multi-select, required and editable. The constructor fills in defaults. The deserialization
 * callback then makes sure a deserialized instance never keeps a null Editable.
 */
using System.Runtime.Serialization;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Schema;
using System;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Script {
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poScriptParameter : IDeserializationCallback {
        // Order
        // Name
        // Caption
        // ControlType : poDbTableInfoControlType
        // Visible
        // ProviderName
        // MultiSelect
        // Required
        // CustomFilterItem : poScriptCustomFilterItem
        // Editable : short?

        public short Order { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public poDbTableInfoControlType ControlType { get; set; }
        public short Visible { get; set; }
        public string ProviderName { get; set; }
        public short MultiSelect { get; set; }
        public short Required { get; set; }
        public poScriptCustomFilterItem CustomFilterItem { get; set; }
        public short? Editable { get; set; }

        public poScriptParameter() : base() {
            Order = 0;
            ControlType = poDbTableInfoControlType.EditText;
            Visible = 1;
            MultiSelect = 0;
            Required = 1;
            CustomFilterItem = null;
            Editable = 0;
        }

        /// <summary>
        /// Runs once the object graph has been deserialized. Data that leaves Editable null, such
        /// as data saved without it, gets the same 0 the constructor sets.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender) {
            if (Editable == null) Editable = 0;
        }
    }
}
