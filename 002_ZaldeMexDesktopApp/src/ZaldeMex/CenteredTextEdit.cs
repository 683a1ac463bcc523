/*
 * Builds a DevExpress text editor that moves its error icon from the right edge toward the middle
 * of the box, shifting it further left by the width of the displayed text. The repository item
 * registers the editor, its view info class and a stock TextEditPainter under the name
 * "CenteredTextEdit". Both static constructors call Register, so the registration runs whichever
 * class is touched first. The view info keeps the base layout and changes only the error icon's X
 * position.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using System.Runtime.CompilerServices;

namespace ZaldeMex
{
    [UserRepositoryItem("Register")]
    public class RepositoryItemCenteredTextEdit : RepositoryItemTextEdit
    {
        static RepositoryItemCenteredTextEdit() { Register(); }
        public RepositoryItemCenteredTextEdit() : base() { }
        public static void Register() {
            // Links the type name to the editor, repository item and view info types, so the name
            // returned by EditorTypeName resolves to them.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("CenteredTextEdit", typeof(CenteredTextEdit), typeof(RepositoryItemCenteredTextEdit), typeof(CenteredTextEditViewInfo), new TextEditPainter(), true));
        }

        public override string EditorTypeName { get { return "CenteredTextEdit"; } }
    }
}



namespace ZaldeMex
{
    public class CenteredTextEdit : TextEdit
    {
        static CenteredTextEdit()
        {
            RepositoryItemCenteredTextEdit.Register();
            
        }
        public CenteredTextEdit() : base() {
            ErrorIconAlignment = ErrorIconAlignment.MiddleRight;
        }
        public override string EditorTypeName { get { return "CenteredTextEdit"; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCenteredTextEdit Properties { get { return base.Properties as RepositoryItemCenteredTextEdit; } }
    }

    public class CenteredTextEditViewInfo : TextEditViewInfo
    {
        public CenteredTextEditViewInfo(RepositoryItem item) : base(item) { ; }

        protected override void CalcClientRect(Rectangle bounds)
        {
            base.CalcClientRect(bounds);
            // Runs only when an error icon is shown and present and the editor stands alone rather
            // than inside another control.
            if (ShowErrorIcon && ErrorIcon != null && OwnerEdit == null)
            {
                // Measures the text with a Graphics object made from the icon image; the size is
                // then truncated to whole pixels.
                SizeF stringSize = Graphics.FromImage(ErrorIcon).MeasureString(DisplayText, Appearance.Font);
                Size textSize = new Size((int)stringSize.Width, (int)stringSize.Height);
                if (!string.IsNullOrEmpty(DisplayText))
                {
                    // Example: Right 200, Width 200, text 40, icon 16 gives 200-40-16-100+8 = 52.
                    fErrorIconBounds.X = (int)(bounds.Right - textSize.Width - fErrorIconSize.Width - bounds.Width / 2f + fErrorIconSize.Width / 2f);
                }
                else
                {
                    // With no text, the same numbers give 200-16-100+8-1 = 91.
                    fErrorIconBounds.X = (int)(bounds.Right - fErrorIconSize.Width - bounds.Width / 2f + fErrorIconSize.Width / 2f - 1f);
                }
                
                
            }
        }
    }
}
