// Stand-in for DevExpress WinForms (commercial, not served): DevExpress.XtraEditors forms, message box and editors,
// each derived from the WinForms control it stands for, with only the members part 002 uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum FormShowMode { Default, AfterInitialization }
    public enum FormBorderEffect { Default, None, Shadow, Glow }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
    public enum TileControlScrollMode { Default, None, ScrollBar, ScrollButtons }
    public enum TileItemContentAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Manual }

    internal static class Map
    {
        internal static BorderStyle Border(BorderStyles style, BorderStyle defaultStyle)
        {
            switch (style)
            {
                case BorderStyles.Default: return defaultStyle;
                case BorderStyles.NoBorder: return BorderStyle.None;
                case BorderStyles.Style3D: return BorderStyle.Fixed3D;
                default: return BorderStyle.FixedSingle;
            }
        }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        /// <summary>When the form shows itself; every mode shows it as WinForms does.</summary>
        protected virtual FormShowMode ShowMode => FormShowMode.Default;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public FormBorderEffect FormBorderEffect { get; set; }

        /// <summary>
        /// A form docked to fill its container keeps the container's size, as in .NET; Mono would size it to its
        /// content again after each docking, without end.
        /// </summary>
        public override bool AutoSize
        {
            get { return base.AutoSize && Dock != DockStyle.Fill; }
            set { base.AutoSize = value; }
        }
    }

    public class XtraMessageBoxArgs
    {
        public string Caption { get; set; }
        public string Text { get; set; }
        public Icon Icon { get; set; }
        public DialogResult[] Buttons { get; set; }
        public IWin32Window Owner { get; set; }
        public int DefaultButtonIndex { get; set; }
        public event EventHandler<XtraMessageShowingArgs> Showing;

        internal void OnShowing(XtraMessageShowingArgs e)
        {
            Showing?.Invoke(this, e);
        }
    }

    public class XtraMessageShowingArgs : EventArgs
    {
        internal XtraMessageShowingArgs(XtraMessageBoxForm form)
        {
            Form = form;
        }

        public XtraMessageBoxForm Form { get; }
        public Dictionary<DialogResult, SimpleButton> Buttons => Form.Buttons;
    }

    /// <summary>The message dialog: icon, text and one button per result, laid out once the Showing handlers have set captions.</summary>
    public class XtraMessageBoxForm : XtraForm
    {
        private readonly Label message = new Label { AutoSize = false };
        private readonly PictureBox picture = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
        private readonly List<SimpleButton> order = new List<SimpleButton>();

        internal XtraMessageBoxForm(XtraMessageBoxArgs args)
        {
            Text = args.Caption ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = args.Owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            message.Text = args.Text ?? "";
            Controls.Add(message);
            if (args.Icon != null)
            {
                picture.Image = args.Icon.ToBitmap();
                Controls.Add(picture);
            }
            foreach (DialogResult result in args.Buttons ?? new[] { DialogResult.OK })
            {
                var button = new SimpleButton { Text = result.ToString(), DialogResult = result };
                Buttons[result] = button;
                order.Add(button);
                Controls.Add(button);
            }
            int index = Math.Max(0, Math.Min(args.DefaultButtonIndex, order.Count - 1));
            AcceptButton = order[index];
            ActiveControl = order[index];
            SimpleButton cancel;
            if (Buttons.TryGetValue(DialogResult.Cancel, out cancel) || Buttons.TryGetValue(DialogResult.No, out cancel) || order.Count == 1) CancelButton = cancel ?? order[0];
        }

        internal Dictionary<DialogResult, SimpleButton> Buttons { get; } = new Dictionary<DialogResult, SimpleButton>();

        public bool CloseBox { get { return ControlBox; } set { ControlBox = value; } }

        internal void Arrange()
        {
            const int pad = 12;
            Size text = TextRenderer.MeasureText(message.Text, Font, new Size(560, 0), TextFormatFlags.WordBreak);
            int left = pad + (picture.Image != null ? picture.Image.Width + pad : 0);
            int buttonsWidth = pad;
            foreach (SimpleButton button in order)
            {
                button.Size = new Size(Math.Max(75, TextRenderer.MeasureText(button.Text, button.Font).Width + 20), 26);
                buttonsWidth += button.Width + 6;
            }
            int top = Math.Max(text.Height, picture.Image != null ? picture.Image.Height : 0) + 2 * pad;
            ClientSize = new Size(Math.Max(left + text.Width + pad, buttonsWidth + pad), top + 26 + pad);
            picture.Location = new Point(pad, pad);
            message.Bounds = new Rectangle(left, pad, ClientSize.Width - left - pad, text.Height);
            int x = XtraMessageBox.ButtonsAlignment == HorizontalAlignment.Left ? pad
                : XtraMessageBox.ButtonsAlignment == HorizontalAlignment.Center ? (ClientSize.Width - buttonsWidth + pad) / 2
                : ClientSize.Width - buttonsWidth + 6;
            foreach (SimpleButton button in order)
            {
                button.Location = new Point(x, ClientSize.Height - 26 - pad);
                x += button.Width + 6;
            }
        }
    }

    public static class XtraMessageBox
    {
        public static HorizontalAlignment ButtonsAlignment { get; set; } = HorizontalAlignment.Center;

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(XtraMessageBoxArgs args)
        {
            using (var form = new XtraMessageBoxForm(args))
            {
                args.OnShowing(new XtraMessageShowingArgs(form));
                form.Arrange();
                return form.ShowDialog(args.Owner);
            }
        }
    }

    public class TextEdit : TextBox
    {
        private RepositoryItemTextEdit properties;

        public virtual string EditorTypeName => "TextEdit";

        public RepositoryItemTextEdit Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = CreateProperties();
                    properties.Changed += (s, e) => ApplyProperties();
                    ApplyProperties();
                }
                return properties;
            }
        }

        public ErrorIconAlignment ErrorIconAlignment { get; set; }

        public virtual object EditValue { get { return Text; } set { Text = Convert.ToString(value); } }
        public event EventHandler EditValueChanged;

        /// <summary>The settings object of the editor type registered under <see cref="EditorTypeName"/>.</summary>
        protected virtual RepositoryItemTextEdit CreateProperties()
        {
            return Registrator.EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName) as RepositoryItemTextEdit ?? new RepositoryItemTextEdit();
        }

        protected virtual void ApplyProperties()
        {
            properties.Appearance.ApplyTo(this);
            TextAlign = properties.Appearance.HorizontalAlignment(TextAlign);
            BorderStyle = Map.Border(properties.BorderStyle, BorderStyle.Fixed3D);
            PasswordChar = properties.PasswordChar;
        }

        protected void RaiseEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnEditTextChanged()
        {
            RaiseEditValueChanged();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OnEditTextChanged();
        }
    }

    public class ButtonEdit : TextEdit
    {
    }

    /// <summary>A time span typed as hours:minutes (and :seconds when those are editable).</summary>
    public class TimeSpanEdit : ButtonEdit
    {
        private TimeSpan value;
        private bool showing;

        public TimeSpanEdit()
        {
            ShowValue();
        }

        public new RepositoryItemTimeSpanEdit Properties => (RepositoryItemTimeSpanEdit)base.Properties;

        public TimeSpan TimeSpan
        {
            get { return value; }
            set
            {
                bool changed = value != this.value;
                this.value = value;
                ShowValue();
                if (changed) RaiseEditValueChanged();
            }
        }

        public override object EditValue
        {
            get { return value; }
            set { TimeSpan = value is TimeSpan ? (TimeSpan)value : Parse(Convert.ToString(value)) ?? TimeSpan.Zero; }
        }

        protected override RepositoryItemTextEdit CreateProperties()
        {
            return new RepositoryItemTimeSpanEdit();
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            ShowValue();
        }

        protected override void OnEditTextChanged()
        {
            if (showing) return;
            TimeSpan? typed = Parse(Text);
            if (typed.HasValue && typed.Value != value)
            {
                value = typed.Value;
                RaiseEditValueChanged();
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            ShowValue();
        }

        private void ShowValue()
        {
            showing = true;
            int hours = (int)value.TotalHours;
            Text = Properties.AllowEditSeconds ? string.Format("{0:00}:{1:00}:{2:00}", hours, value.Minutes, value.Seconds)
                : string.Format("{0:00}:{1:00}", hours, value.Minutes);
            showing = false;
        }

        private static TimeSpan? Parse(string text)
        {
            string[] parts = (text ?? "").Split(':');
            int hours, minutes, seconds = 0;
            if (parts.Length < 2 || parts.Length > 3 || !int.TryParse(parts[0], out hours) || !int.TryParse(parts[1], out minutes)
                || (parts.Length == 3 && !int.TryParse(parts[2], out seconds)) || hours < 0 || minutes < 0 || seconds < 0)
            {
                TimeSpan parsed;
                return TimeSpan.TryParse(text, out parsed) ? parsed : (TimeSpan?)null;
            }
            return new TimeSpan(hours, minutes, seconds);
        }
    }

    public class PictureEdit : PictureBox
    {
        private string toolTip;
        private ToolTipController toolTipController;

        public PictureEdit()
        {
            SizeMode = PictureBoxSizeMode.CenterImage;
            Properties.Changed += (s, e) =>
            {
                Properties.Appearance.ApplyTo(this);
                BorderStyle = Map.Border(Properties.BorderStyle, BorderStyle.FixedSingle);
                if (Properties.InitialImageOptions.Image != null) InitialImage = Properties.InitialImageOptions.Image;
            };
        }

        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();

        /// <summary>The shown image: an <see cref="System.Drawing.Image"/> or its bytes.</summary>
        public object EditValue
        {
            get { return Image; }
            set { Image = value as Image ?? (value is byte[] ? Image.FromStream(new MemoryStream((byte[])value)) : null); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                (toolTipController ?? ToolTipController.DefaultController).SetToolTip(this, value);
            }
        }

        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set
            {
                if (toolTip != null) (toolTipController ?? ToolTipController.DefaultController).SetToolTip(this, null);
                toolTipController = value;
                if (toolTip != null) ToolTip = toolTip;
            }
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties.Changed += (s, e) =>
            {
                Properties.Appearance.ApplyTo(this);
                if (Properties.Caption != null) Text = Properties.Caption;
            };
        }

        public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();
    }

    public class SimpleButtonImageOptions
    {
        private Image image;
        private ImageLocation location;

        internal event EventHandler Changed;

        public Image Image { get { return image; } set { image = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public ImageLocation Location { get { return location; } set { location = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    public class SimpleButton : Button
    {
        private BorderStyles buttonStyle;
        private bool allowFocus = true;

        public SimpleButton()
        {
            Appearance.Changed += (s, e) => ApplyAppearance();
            AppearanceDisabled.Changed += (s, e) => ApplyAppearance();
            ImageOptions.Changed += (s, e) =>
            {
                Image = ImageOptions.Image;
                switch (ImageOptions.Location)
                {
                    case ImageLocation.MiddleLeft: ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText; break;
                    case ImageLocation.MiddleRight: ImageAlign = ContentAlignment.MiddleRight; TextImageRelation = TextImageRelation.TextBeforeImage; break;
                    case ImageLocation.TopCenter: ImageAlign = ContentAlignment.TopCenter; TextImageRelation = TextImageRelation.ImageAboveText; break;
                    default: ImageAlign = ContentAlignment.MiddleCenter; TextImageRelation = TextImageRelation.Overlay; break;
                }
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }

        public BorderStyles ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                FlatStyle = value == BorderStyles.Default || value == BorderStyles.Style3D ? FlatStyle.Standard : FlatStyle.Flat;
                FlatAppearance.BorderSize = value == BorderStyles.NoBorder ? 0 : 1;
            }
        }

        /// <summary>Whether the button takes the focus when clicked or tabbed to.</summary>
        public bool AllowFocus
        {
            get { return allowFocus; }
            set
            {
                allowFocus = value;
                SetStyle(ControlStyles.Selectable, value);
                TabStop = value;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            ApplyAppearance();
        }

        /// <summary>Shows the Appearance colours and font, or those of AppearanceDisabled that are set while disabled; unset ones fall back to the ambient ones.</summary>
        private void ApplyAppearance()
        {
            AppearanceObject disabled = Enabled ? null : AppearanceDisabled;
            Color back = disabled != null && !disabled.BackColor.IsEmpty ? disabled.BackColor : Appearance.BackColor;
            try { BackColor = back; }
            catch (ArgumentException) { }
            ForeColor = disabled != null && !disabled.ForeColor.IsEmpty ? disabled.ForeColor : Appearance.ForeColor;
            Font = disabled?.Font ?? Appearance.Font;
            if (!Appearance.BorderColor.IsEmpty) FlatAppearance.BorderColor = Appearance.BorderColor;
            TextAlign = Appearance.ContentAlignment(TextAlign);
        }
    }

    public class CheckButton : SimpleButton
    {
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode;
        private BorderStyles borderStyle;

        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) =>
            {
                Appearance.ApplyTo(this);
                TextAlign = Appearance.ContentAlignment(TextAlign);
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public bool LineVisible { get; set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = Map.Border(value, System.Windows.Forms.BorderStyle.None); }
        }

        /// <summary>Default and Horizontal: the label fits its text; Vertical: the text wraps at the label's width, which keeps; None: fixed size.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        private void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            int height = TextRenderer.MeasureText(Text, Font, new Size(Width - Padding.Horizontal, 0), TextFormatFlags.WordBreak).Height + Padding.Vertical;
            if (height != Height) Height = height;
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = Map.Border(value, System.Windows.Forms.BorderStyle.FixedSingle); }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel with a caption strip on top.</summary>
    public class GroupControl : PanelControl
    {
        private bool showCaption = true;

        public GroupControl()
        {
            AppearanceCaption.Changed += (s, e) => ShowCaption = showCaption;
            ShowCaption = true;
        }

        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();

        public bool ShowCaption
        {
            get { return showCaption; }
            set
            {
                showCaption = value;
                Padding = new Padding(Padding.Left, value ? CaptionHeight : 0, Padding.Right, Padding.Bottom);
                Invalidate();
            }
        }

        private Font CaptionFont => AppearanceCaption.Font ?? Font;
        private int CaptionHeight => CaptionFont.Height + 8;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            var strip = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            using (var back = new SolidBrush(AppearanceCaption.BackColor.IsEmpty ? SystemColors.ControlLight : AppearanceCaption.BackColor))
            {
                e.Graphics.FillRectangle(back, strip);
            }
            strip.Inflate(-4, 0);
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont, strip, AppearanceCaption.ForeColor.IsEmpty ? ForeColor : AppearanceCaption.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        /// <summary>Typing selects the first item that starts with the typed text (ListBox does so already).</summary>
        public bool IncrementalSearch { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties.Changed += (s, e) =>
            {
                Minimum = Math.Max(0, Properties.Minimum);
                Maximum = Math.Max(Minimum, Properties.Maximum);
                Step = Properties.Step;
                if (!Properties.StartColor.IsEmpty) ForeColor = Properties.StartColor;
                Properties.Appearance.ApplyTo(this);
            };
        }

        public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();

        public int Position
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        /// <summary>The position; a value that is no number leaves it as it is.</summary>
        public object EditValue
        {
            get { return Position; }
            set
            {
                int position;
                if (value is int) Position = (int)value;
                else if (int.TryParse(Convert.ToString(value), out position)) Position = position;
            }
        }

        public event CustomDisplayTextEventHandler CustomDisplayText;

        public void Reset()
        {
            Position = Minimum;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum CameraMenuItemVisibility { Auto, Always, Never }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, OK, Plus, Minus, Redo, Undo, Delete, Search, Clear }
    public enum ProgressViewStyle { Broken, Solid }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    /// <summary>The items of an image combo box: the description shown for each value.</summary>
    public class ImageComboBoxItemCollection
    {
        private readonly List<KeyValuePair<object, string>> items = new List<KeyValuePair<object, string>>();

        public void Add(string description, object value, int imageIndex)
        {
            items.Add(new KeyValuePair<object, string>(value, description));
        }

        internal string GetDescription(object value)
        {
            foreach (KeyValuePair<object, string> item in items)
            {
                if (Equals(item.Key, value)) return item.Value;
            }
            return null;
        }
    }

    public class CustomDisplayTextEventArgs : EventArgs
    {
        internal CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public string EditMask { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter
    {
    }

    public class TextEditPainter : BaseEditPainter
    {
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
    }

    /// <summary>Layout of a text editor's parts; the stand-in's editors lay themselves out, so nothing calls it.</summary>
    public class TextEditViewInfo : BaseEditViewInfo
    {
        protected Rectangle fErrorIconBounds;
        protected Size fErrorIconSize;

        public TextEditViewInfo(Repository.RepositoryItem item)
        {
            Appearance = item?.Appearance ?? new AppearanceObject();
        }

        public AppearanceObject Appearance { get; }
        public bool ShowErrorIcon { get; }
        public Image ErrorIcon { get; }
        public TextEdit OwnerEdit { get; }
        public string DisplayText { get; } = "";

        protected virtual void CalcClientRect(Rectangle bounds)
        {
        }
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        internal Repository.RepositoryItem CreateRepositoryItem(string editorName)
        {
            EditorClassInfo info = Editors.Find(x => x.Name == editorName);
            return info == null ? null : (Repository.RepositoryItem)Activator.CreateInstance(info.RepositoryType);
        }
    }

    public class EditorClassInfoCollection : List<EditorClassInfo>
    {
    }

    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type repositoryType, Type viewInfoType, Drawing.BaseEditPainter painter, bool designTimeVisible)
        {
            Name = name;
            RepositoryType = repositoryType;
        }

        internal string Name { get; }
        internal Type RepositoryType { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName)
        {
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical }

    public class ErrorInfo
    {
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; }
    }

    /// <summary>Rows that tell the grid of errors in their cells.</summary>
    public interface IDXDataErrorInfo
    {
        void GetPropertyError(string propertyName, ErrorInfo info);
        void GetError(ErrorInfo info);
    }
}
