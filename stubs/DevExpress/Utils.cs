// Stand-in for DevExpress WinForms (commercial, not served): DevExpress.Utils, .Utils.Menu, .Utils.Drawing,
// .Utils.Animation, .LookAndFeel, .Skins and .Data, with only the members part 002 uses, written over WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }

    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment;
        private WordWrap wordWrap;
        private Trimming trimming;

        internal TextOptions(AppearanceObject owner) { this.owner = owner; }

        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; owner.OnChanged(); } }
        public WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; owner.OnChanged(); } }
        public Trimming Trimming { get { return trimming; } set { trimming = value; owner.OnChanged(); } }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>Colours, font and text alignment of a control part. Owners listen to <see cref="Changed"/> and apply what was set.</summary>
    public class AppearanceObject
    {
        private Color backColor, backColor2, foreColor, foreColor2, borderColor;
        private Font font;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions(this);
        }

        internal event EventHandler Changed;

        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
        public Color ForeColor2 { get { return foreColor2; } set { foreColor2 = value; OnChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; OnChanged(); } }
        public Font Font { get { return font; } set { font = value; OnChanged(); } }
        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Sets on the control the back colour, fore colour and font that were given.</summary>
        internal void ApplyTo(Control control)
        {
            if (!backColor.IsEmpty)
            {
                try { control.BackColor = backColor; }
                catch (ArgumentException) { }  // a control that takes no transparent back colour keeps its own
            }
            if (!foreColor.IsEmpty) control.ForeColor = foreColor;
            if (font != null) control.Font = font;
        }

        internal ContentAlignment ContentAlignment(ContentAlignment current)
        {
            switch (TextOptions.HAlignment)
            {
                case HorzAlignment.Near: return System.Drawing.ContentAlignment.MiddleLeft;
                case HorzAlignment.Center: return System.Drawing.ContentAlignment.MiddleCenter;
                case HorzAlignment.Far: return System.Drawing.ContentAlignment.MiddleRight;
                default: return current;
            }
        }

        internal HorizontalAlignment HorizontalAlignment(HorizontalAlignment current)
        {
            switch (TextOptions.HAlignment)
            {
                case HorzAlignment.Near: return System.Windows.Forms.HorizontalAlignment.Left;
                case HorzAlignment.Center: return System.Windows.Forms.HorizontalAlignment.Center;
                case HorzAlignment.Far: return System.Windows.Forms.HorizontalAlignment.Right;
                default: return current;
            }
        }

        public void FillRectangle(Drawing.GraphicsCache cache, Rectangle r)
        {
            cache.Graphics.FillRectangle(cache.GetSolidBrush(backColor.IsEmpty ? SystemColors.Control : backColor), r);
        }

        public void DrawBackground(Drawing.GraphicsCache cache, Rectangle r)
        {
            FillRectangle(cache, r);
        }

        public Brush GetForeBrush(Drawing.GraphicsCache cache)
        {
            return cache.GetSolidBrush(foreColor.IsEmpty ? SystemColors.ControlText : foreColor);
        }

        public StringFormat GetStringFormat()
        {
            var format = new StringFormat { LineAlignment = StringAlignment.Center };
            format.Alignment = TextOptions.HAlignment == HorzAlignment.Center ? StringAlignment.Center
                : TextOptions.HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            if (TextOptions.WordWrap == WordWrap.NoWrap) format.FormatFlags |= StringFormatFlags.NoWrap;
            if (TextOptions.Trimming == Trimming.None) format.Trimming = StringTrimming.None;
            return format;
        }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }

        /// <summary>The value as text in <see cref="FormatString"/>, or null when no format applies.</summary>
        internal string Format(object value)
        {
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString) || value == null) return null;
            try
            {
                return FormatString.Contains("{0") ? string.Format(FormatString, value)
                    : value is IFormattable f ? f.ToString(FormatString, null) : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        public object Object { get; }
        public string Text { get; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        internal ToolTipControllerGetActiveObjectInfoEventArgs(Control selectedControl, Point position)
        {
            SelectedControl = selectedControl;
            ControlMousePosition = position;
        }

        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Tooltips over a WinForms <see cref="ToolTip"/>: fixed texts per control, or texts asked for on mouse move.</summary>
    public class ToolTipController : Component
    {
        internal static readonly ToolTipController DefaultController = new ToolTipController();

        private readonly ToolTip tip = new ToolTip();
        private object shownObject;

        public ToolTipController()
        {
            Appearance.Changed += (s, e) =>
            {
                if (!Appearance.BackColor.IsEmpty) tip.BackColor = Appearance.BackColor;
                if (!Appearance.ForeColor.IsEmpty) tip.ForeColor = Appearance.ForeColor;
                tip.OwnerDraw = Appearance.Font != null;
            };
            tip.Popup += (s, e) =>
            {
                if (tip.OwnerDraw) e.ToolTipSize = TextRenderer.MeasureText(tip.GetToolTip(e.AssociatedControl) ?? "", Appearance.Font) + new Size(8, 6);
            };
            tip.Draw += (s, e) =>
            {
                e.DrawBackground();
                e.DrawBorder();
                TextRenderer.DrawText(e.Graphics, e.ToolTipText, Appearance.Font, e.Bounds, tip.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            };
        }

        public ToolTipController(IContainer container) : this()
        {
            container?.Add(this);
        }

        public bool AllowHtmlText { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
        public bool KeepWhileHovered { get; set; }
        public bool ShowBeak { get; set; }
        public ToolTipType ToolTipType { get; set; }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public void SetToolTip(Control control, string text)
        {
            tip.SetToolTip(control, PlainText(text));
        }

        /// <summary>Asks <see cref="GetActiveObjectInfo"/> for a tooltip while the mouse moves over <paramref name="surface"/>, a part of <paramref name="owner"/>.</summary>
        internal void Attach(Control owner, Control surface)
        {
            surface.MouseMove += (s, e) =>
            {
                if (GetActiveObjectInfo == null) return;
                var args = new ToolTipControllerGetActiveObjectInfoEventArgs(owner, owner.PointToClient(surface.PointToScreen(e.Location)));
                GetActiveObjectInfo(this, args);
                object shown = args.Info == null ? null : args.Info.Object ?? args.Info.Text;
                if (Equals(shown, shownObject)) return;
                shownObject = shown;
                if (args.Info == null) tip.Hide(surface);
                else tip.Show(PlainText(args.Info.Text), surface, e.X + 12, e.Y + 18);
            };
            surface.MouseLeave += (s, e) =>
            {
                shownObject = null;
                tip.Hide(surface);
            };
        }

        private string PlainText(string text)
        {
            return AllowHtmlText && text != null ? Regex.Replace(text, "<[^>]*>", "") : text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) tip.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Utils.Animation
{
    public enum WaitingAnimatorType { Default, Ring, Line }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem(string caption, EventHandler click)
        {
            Caption = caption;
            if (click != null) Click += click;
        }

        internal DXMenuItem() { }

        public string Caption { get; set; }
        public event EventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DXMenuItemCollection : IEnumerable<DXMenuItem>
    {
        private readonly List<DXMenuItem> items = new List<DXMenuItem>();

        public int Count => items.Count;

        public int Add(DXMenuItem item)
        {
            items.Add(item);
            return items.Count - 1;
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<DXMenuItem> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class DXPopupMenu : DXMenuItem
    {
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        /// <summary>Shows the items as a context menu at <paramref name="location"/> of <paramref name="control"/>.</summary>
        internal void Show(Control control, Point location)
        {
            if (Items.Count == 0) return;
            var strip = new ContextMenuStrip();
            foreach (DXMenuItem item in Items)
            {
                DXMenuItem menuItem = item;
                strip.Items.Add(item.Caption, null, (s, e) => menuItem.OnClick());
            }
            strip.Closed += (s, e) => control.BeginInvoke(new Action(strip.Dispose));
            strip.Show(control, location);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        private readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

        internal GraphicsCache(Graphics graphics) { Graphics = graphics; }

        public Graphics Graphics { get; }

        internal Brush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!brushes.TryGetValue(color, out brush)) brushes[color] = brush = new SolidBrush(color);
            return brush;
        }
    }

    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        internal GraphicsCache Cache { get; set; }
    }

    public class ObjectPainter
    {
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null) return;
            e.Cache = cache;
            painter.DrawObject(e);
        }

        public virtual void DrawObject(ObjectInfoArgs e)
        {
        }
    }

    public class DrawElementInfo
    {
        public ObjectInfoArgs ElementInfo { get; set; }
        public ObjectPainter ElementPainter { get; set; }
        public bool Visible { get; set; }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    /// <summary>Skin settings: accepted and kept, they change nothing in this stand-in.</summary>
    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public string SkinName { get; set; }
        public Color SkinMaskColor { get; set; }
        public Color SkinMaskColor2 { get; set; }
        public UserLookAndFeel ActiveLookAndFeel => this;
    }
}

namespace DevExpress.Skins
{
    public class TabSkins
    {
        public const string SkinTabHeader = "TabHeader";
        private static readonly Skin skin = new Skin();

        public static Skin GetSkin(LookAndFeel.UserLookAndFeel lookAndFeel) => skin;
    }

    public class Skin
    {
        private readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        public SkinElement this[string name]
        {
            get
            {
                SkinElement element;
                if (!elements.TryGetValue(name, out element)) elements[name] = element = new SkinElement();
                return element;
            }
        }
    }

    public class SkinElement
    {
        public SkinPaddingEdges ContentMargins { get; } = new SkinPaddingEdges();
    }

    public class SkinPaddingEdges
    {
        public int All { get; set; }
    }
}

namespace DevExpress.Data
{
    public enum CacheRowValuesMode { Default, CacheAll, Disabled }

    /// <summary>A list whose rows have detail lists (master–detail in the grid).</summary>
    public interface IRelationList
    {
        int RelationCount { get; }
        string GetRelationName(int index, int relationIndex);
        bool IsMasterRowEmpty(int index, int relationIndex);
        IList GetDetailList(int index, int relationIndex);
    }

    public interface IRelationListEx : IRelationList
    {
        int GetRelationCount(int index);
        string GetRelationDisplayName(int index, int relationIndex);
    }
}
