/*
 * Holds one named script constant as a serializable record. A new instance starts at order zero
 * with type Text.
 */
using System;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Script {
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poScriptConstant {
        // Order
        // Name
        // ConstType : poScriptConstantType
        // ConstText
        public short Order { get; set; }
        public string Name { get; set; }
        public poScriptConstantType ConstType { get; set; }
        public string ConstText { get; set; }

        public poScriptConstant() : base() {
            Order = 0;
            // Name and ConstText are left null until a caller sets them.
            ConstType = poScriptConstantType.Text;
        }
    }
}
