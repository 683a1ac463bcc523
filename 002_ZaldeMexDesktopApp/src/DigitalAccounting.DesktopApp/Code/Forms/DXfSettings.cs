/*
 * Declares, inside the partial settings ribbon form, a nested item type that pairs a display
 * string with an arbitrary object; with no access modifier it is private to the form.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using EvriVex.Helpers;
using ZaldeMex.DesktopApp.Helpers;
using DevExpress.XtraEditors;
using EvriVex.ModelObjects;
using Calnenia.API.Digital;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSettings : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        class ComboBoxItem
        {
            public string Text { get; set; }
            public object Value { get; set; }

            /// <summary>
            /// Returning Text makes list controls that render items through ToString display the
            /// label, while Value keeps the underlying object.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }
    }
}
