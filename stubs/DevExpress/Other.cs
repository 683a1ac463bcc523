// Stand-in for DevExpress WinForms (commercial, not served): DevExpress.XtraBars (BarItem, RibbonForm, TileBar),
// DevExpress.XtraWaitForm.ProgressPanel, DevExpress.XtraScheduler storage and the namespaces the code imports without
// using a type of them; only the members part 002 uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class BarItem : Component
    {
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>A form with a ribbon; the code uses no ribbon, so it is the plain form.</summary>
    public class RibbonForm : XtraEditors.XtraForm
    {
    }
}

namespace DevExpress.XtraBars.Navigation
{
    public class TileBarDropDownOptions
    {
        public Color BeakColor { get; set; }
    }

    /// <summary>A bar of tiles; the code adds no tiles, so it shows its back colour and passes on the mouse.</summary>
    public class TileBar : Control
    {
        public bool AllowDrag { get; set; }
        public TileBarDropDownOptions DropDownOptions { get; } = new TileBarDropDownOptions();
        public XtraEditors.TileItemContentAlignment ItemBackgroundImageAlignment { get; set; }
        public XtraEditors.TileControlScrollMode ScrollMode { get; set; }
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>A "please wait" panel: a caption over a running marquee bar.</summary>
    public class ProgressPanel : UserControl
    {
        private readonly Label caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.BottomCenter, Text = "Please Wait\nLoading ..." };

        public ProgressPanel()
        {
            Controls.Add(caption);
            Controls.Add(new ProgressBar { Dock = DockStyle.Bottom, Height = 12, Style = ProgressBarStyle.Marquee });
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int BarAnimationElementThickness { get; set; }
        public Utils.Animation.WaitingAnimatorType WaitAnimationType { get; set; }
    }
}

namespace DevExpress.XtraScheduler
{
    public enum DXColorSavingType { Default, ArgbColor, ColorInstance }

    public class AppointmentDependencyStorage
    {
        public bool AutoReload { get; set; } = true;
    }

    public class AppointmentLabelDataStorage
    {
        public DXColorSavingType ColorSaving { get; set; }
    }

    /// <summary>Scheduler data holder; the code shows no scheduler, so it only keeps its settings.</summary>
    public class SchedulerDataStorage : Component, ISupportInitialize
    {
        public SchedulerDataStorage(IContainer container)
        {
            container?.Add(this);
        }

        public AppointmentDependencyStorage AppointmentDependencies { get; } = new AppointmentDependencyStorage();
        public AppointmentLabelDataStorage Labels { get; } = new AppointmentLabelDataStorage();

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking { internal class DockingNamespace { } }
namespace DevExpress.XtraBars.Ribbon.Gallery { internal class GalleryNamespace { } }
namespace DevExpress.XtraLayout { internal class LayoutNamespace { } }
namespace DevExpress.XtraRichEdit.Layout { internal class RichEditLayoutNamespace { } }
namespace DevExpress.XtraSplashScreen { internal class SplashScreenNamespace { } }
