// Stand-in for DevExpress WinForms (commercial, not served): DevExpress.XtraEditors.Repository, the editor settings
// that editors and grid columns read; only the members part 002 uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public enum ExportMode { Default, Value, DisplayText }
    public enum ProgressAnimationMode { Default, Cycle, PingPong }

    /// <summary>Editor settings; the owning editor listens to <see cref="Changed"/> and applies them.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public RepositoryItem()
        {
            Appearance.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnChanged(); } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public ExportMode ExportMode { get; set; }

        public event CustomDisplayTextEventHandler CustomDisplayText;

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The text to show for <paramref name="value"/>, as the CustomDisplayText handlers make it.</summary>
        internal string GetDisplayText(object value, string text)
        {
            if (CustomDisplayText == null) return text;
            var e = new CustomDisplayTextEventArgs(value, text);
            CustomDisplayText(this, e);
            return e.DisplayText;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private char passwordChar;

        public virtual string EditorTypeName => "TextEdit";
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnChanged(); } }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemTimeSpanEdit : RepositoryItemButtonEdit
    {
        private bool allowEditSeconds = true;

        public bool AllowEditDays { get; set; } = true;
        public bool AllowEditSeconds { get { return allowEditSeconds; } set { allowEditSeconds = value; OnChanged(); } }
        public int MinMinutes { get; set; }
    }

    public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
    {
        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public ShowDropDown ShowDropDown { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption;

        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
    }

    public class PictureEditInitialImageOptions
    {
        private readonly RepositoryItem owner;
        private Image image;

        internal PictureEditInitialImageOptions(RepositoryItem owner)
        {
            this.owner = owner;
        }

        public Image Image { get { return image; } set { image = value; owner.OnChanged(); } }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public RepositoryItemPictureEdit()
        {
            InitialImageOptions = new PictureEditInitialImageOptions(this);
        }

        public PictureEditInitialImageOptions InitialImageOptions { get; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        private Color startColor;

        public Color StartColor { get { return startColor; } set { startColor = value; OnChanged(); } }
        public Color EndColor { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public bool ShowTitle { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        private int minimum, maximum = 100, step = 10;

        public int Minimum { get { return minimum; } set { minimum = value; OnChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnChanged(); } }
        public int Step { get { return step; } set { step = value; OnChanged(); } }
        public bool PercentView { get; set; }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        public int MarqueeAnimationSpeed { get; set; }
        public int MarqueeWidth { get; set; }
        public ProgressAnimationMode ProgressAnimationMode { get; set; }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public new int Add(RepositoryItem item)
        {
            base.Add(item);
            return Count - 1;
        }
    }
}
