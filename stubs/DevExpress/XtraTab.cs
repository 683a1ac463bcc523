// Stand-in for DevExpress WinForms (commercial, not served): DevExpress.XtraTab, a page stack that shows the selected page
// (with a strip of page headers unless ShowTabHeader is False); only the members part 002 uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    public enum TabOrientation { Default, Horizontal, Vertical }
    public enum TabPageImagePosition { Near, Far, Center, None }

    public interface IXtraTab
    {
    }

    public class PageAppearance
    {
        public PageAppearance()
        {
            foreach (AppearanceObject appearance in new[] { Header, HeaderActive, HeaderDisabled, HeaderHotTracked, PageClient })
            {
                appearance.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler Changed;

        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject HeaderDisabled { get; } = new AppearanceObject();
        public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class XtraTabControl : Control, IXtraTab, ISupportInitialize
    {
        private XtraTabPage selected;
        private DefaultBoolean showTabHeader;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            AppearancePage.Changed += (s, e) => Invalidate();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        public BorderStyles BorderStyle { get; set; }
        public BorderStyles BorderStylePage { get; set; }
        public TabOrientation HeaderOrientation { get; set; }
        public TabPageImagePosition PageImagePosition { get; set; }
        public string PaintStyleName { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public XtraTabPageCollection TabPages { get; }

        public DefaultBoolean ShowTabHeader
        {
            get { return showTabHeader; }
            set
            {
                showTabHeader = value;
                LayoutChanged();
            }
        }

        /// <summary>The page shown; a page hidden by PageVisible = false is not taken.</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return selected; }
            set
            {
                if (value != null && !value.PageVisible) return;
                selected = value;
                UpdatePages();
            }
        }

        private int HeaderHeight => showTabHeader == DefaultBoolean.False ? 0 : Font.Height + 10;

        public void LayoutChanged()
        {
            PerformLayout();
            Invalidate();
        }

        /// <summary>Shows the selected page only. A page selected before it was added stays selected and shows once added.</summary>
        internal void UpdatePages()
        {
            XtraTabPage firstVisible = null;
            foreach (XtraTabPage page in TabPages)
            {
                if (page.PageVisible) { firstVisible = page; break; }
            }
            bool pending = selected != null && !TabPages.Contains(selected);
            if (!pending && (selected == null || !selected.PageVisible)) selected = firstVisible;
            XtraTabPage shown = pending ? firstVisible : selected;
            foreach (XtraTabPage page in TabPages) page.Visible = page == shown;
            LayoutChanged();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Rectangle area = new Rectangle(Padding.Left, HeaderHeight + Padding.Top, Width - Padding.Horizontal, Height - HeaderHeight - Padding.Vertical);
            foreach (XtraTabPage page in TabPages) page.Bounds = area;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var page = e.Control as XtraTabPage;
            if (page != null && !TabPages.Contains(page)) TabPages.Add(page);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (HeaderHeight == 0) return;
            int x = 0;
            foreach (XtraTabPage page in TabPages)
            {
                if (!page.PageVisible)
                {
                    page.HeaderBounds = Rectangle.Empty;
                    continue;
                }
                AppearanceObject look = page == selected ? AppearancePage.HeaderActive : !page.Enabled ? AppearancePage.HeaderDisabled : AppearancePage.Header;
                Font font = look.Font ?? Font;
                page.HeaderBounds = new Rectangle(x, 0, TextRenderer.MeasureText(page.Text, font).Width + 20, HeaderHeight);
                using (var back = new SolidBrush(!look.BackColor.IsEmpty ? look.BackColor : page == selected ? SystemColors.Window : SystemColors.Control))
                {
                    e.Graphics.FillRectangle(back, page.HeaderBounds);
                }
                e.Graphics.DrawRectangle(SystemPens.ControlDark, page.HeaderBounds.X, 0, page.HeaderBounds.Width - 1, HeaderHeight - 1);
                TextRenderer.DrawText(e.Graphics, page.Text, font, page.HeaderBounds, look.ForeColor.IsEmpty ? ForeColor : look.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x += page.HeaderBounds.Width;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (XtraTabPage page in TabPages)
            {
                if (page.Enabled && page.HeaderBounds.Contains(e.Location)) SelectedTabPage = page;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly List<XtraTabPage> pages = new List<XtraTabPage>();
        private readonly XtraTabControl owner;

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
        }

        public int Count => pages.Count;
        public XtraTabPage this[int index] => pages[index];

        public void Add(XtraTabPage page)
        {
            if (pages.Contains(page)) return;
            pages.Add(page);
            owner.Controls.Add(page);
            owner.UpdatePages();
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages) Add(page);
        }

        internal bool Contains(XtraTabPage page) => pages.Contains(page);

        public IEnumerator<XtraTabPage> GetEnumerator() => pages.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => pages.GetEnumerator();
    }

    public class XtraTabPage : Panel
    {
        private bool pageVisible = true;

        public XtraTabPage()
        {
            Appearance.Changed += (s, e) => Appearance.PageClient.ApplyTo(this);
        }

        public PageAppearance Appearance { get; } = new PageAppearance();
        internal Rectangle HeaderBounds { get; set; }

        public bool PageVisible
        {
            get { return pageVisible; }
            set
            {
                pageVisible = value;
                (Parent as XtraTabControl)?.UpdatePages();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Parent?.Invalidate();
        }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    public class BaseTabControlViewInfo
    {
        public BaseTabHeaderViewInfo HeaderInfo { get; } = new BaseTabHeaderViewInfo();
        public ObjectPainter HeaderBorderPainter { get; } = new ObjectPainter();
        public ObjectPainter HeaderRowBorderPainter { get; } = new ObjectPainter();
    }

    public class BaseTabHeaderViewInfo
    {
        public Rectangle Client { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject PaintAppearance { get; } = new AppearanceObject();
        public List<BaseTabPageViewInfo> VisiblePages { get; } = new List<BaseTabPageViewInfo>();
    }

    public class BaseTabPageViewInfo
    {
        public Rectangle Bounds { get; }
    }

    public class BaseTabRowViewInfo
    {
    }

    public class TabBorderObjectInfoArgs : ObjectInfoArgs
    {
        public TabBorderObjectInfoArgs(BaseTabControlViewInfo viewInfo, GraphicsCache cache, AppearanceObject appearance, Rectangle bounds)
        {
            Bounds = bounds;
            Cache = cache;
        }
    }
}

namespace DevExpress.XtraTab.Drawing
{
    /// <summary>Header painters of a paint style; the stand-in's tab control paints its own headers and calls none.</summary>
    public class BaseTabPainter
    {
        public BaseTabPainter(IXtraTab tabControl)
        {
        }

        protected virtual void DrawHeaderBackground(TabDrawArgs e)
        {
        }

        protected virtual void DrawHeaderRowBackground(TabDrawArgs e, ViewInfo.BaseTabRowViewInfo row)
        {
        }
    }

    public class FlatTabPainter : BaseTabPainter
    {
        public FlatTabPainter(IXtraTab tabControl) : base(tabControl)
        {
        }
    }

    public class TabDrawArgs
    {
        public GraphicsCache Cache { get; }
        public ViewInfo.BaseTabControlViewInfo ViewInfo { get; } = new ViewInfo.BaseTabControlViewInfo();
    }
}

namespace DevExpress.XtraTab.Registrator
{
    public class BaseViewInfoRegistrator
    {
        public virtual string ViewName => "";

        public virtual Drawing.BaseTabPainter CreatePainter(IXtraTab tabControl)
        {
            return new Drawing.BaseTabPainter(tabControl);
        }
    }

    public class FlatViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public override string ViewName => "Flat";

        public override Drawing.BaseTabPainter CreatePainter(IXtraTab tabControl)
        {
            return new Drawing.FlatTabPainter(tabControl);
        }
    }

    /// <summary>The registered paint styles (kept; the tab control paints one style).</summary>
    public class PaintStyleCollection : List<BaseViewInfoRegistrator>
    {
        public static PaintStyleCollection DefaultPaintStyles { get; } = new PaintStyleCollection();
    }
}
