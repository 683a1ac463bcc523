/*
 * A toast window that slides up to the bottom-right corner of the primary screen's working area,
 * rests there, then slides down and closes. A global mouse hook starts the 15-second resting timer
 * on mouse movement anywhere on screen. Clicking the link either opens an http or https URL and
 * deletes the stored notification with the matching Guid, or brings up the standalone notification
 * form. Either way the toast closes, and closing releases the hook.
 */
using Gma.System.MouseKeyHook;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfToast : DevExpress.XtraEditors.XtraForm
    {
        
        /// <summary>
        /// Global hook set by Subscribe and nulled by Unsubscribe, so null means no hook is
        /// attached.
        /// </summary>
        IKeyboardMouseEvents m_GlobalHook;
        private Timer tUp;
        private Timer tWait;
        private Timer tDown;
        /// <summary>
        /// Current desktop position, moved five pixels per tick by the slide timers.
        /// </summary>
        private int curX;
        private int curY;
        public string Header;
        public string Url;
        /// <summary>
        /// Extra upward offset applied to the starting position and the resting position.
        /// </summary>
        public int AddBottom;
        public string Guid;

        public DXfToast()
        {
            InitializeComponent();

            TopMost = true;
            ShowInTaskbar = false;

            tUp = new Timer();
            tUp.Interval = 10;
            tUp.Tick += new EventHandler(tUp_Tick);


            tWait = new Timer();
            // One-shot resting delay; when it fires, the slide-down begins.
            tWait.Interval = 15000;
            tWait.Tick += new EventHandler(tWait_Tick);

            tDown = new Timer();
            tDown.Interval = 5;
            tDown.Tick += new EventHandler(tDown_Tick);
            
            Subscribe();

            FormClosing += DXfToast_FormClosing;

            lblUrl.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabel_LinkClicked);
        }

        private void DXfToast_FormClosing(object sender, FormClosingEventArgs e)
        {
            Unsubscribe();
        }

        private void Unsubscribe()
        {
            if (m_GlobalHook == null) return;
            m_GlobalHook.MouseMove -= m_GlobalHook_MouseMove;
            m_GlobalHook.Dispose();
            m_GlobalHook = null;
        }

        private void Subscribe()
        {
            // Detaches any earlier hook first, so only one MouseMove handler is ever attached.
            Unsubscribe();
            Subscribe(Hook.GlobalEvents());
        }

        private void Subscribe(IKeyboardMouseEvents events)
        {
            m_GlobalHook = events;

            m_GlobalHook.MouseMove += m_GlobalHook_MouseMove;           
        }

        private void m_GlobalHook_MouseMove(object sender, MouseEventArgs e)
        {
            tWait.Start();
        }

        private void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Uri linkUri;
            // Relative text or non-web schemes such as file fail TryGetWebUri and fall to the
            // notification form.
            if (!string.IsNullOrEmpty(Url) && TryGetWebUri(Url, out linkUri))
            {
                Process.Start(linkUri.AbsoluteUri);
                AppHelper.Application.LocalNotifications.DeleteNotification(Guid);
                // Wait blocks the UI thread until the grid refresh finishes.
                AppHelper.Application.NotificationFormStandalone.updateGrid().Wait();
            }
            else
            {
                AppHelper.Application.NotificationFormStandalone.Show();
                AppHelper.Application.NotificationFormStandalone.Activate();               
            }
           
            this.Close();
        }

        private static bool TryGetWebUri(string url, out Uri uri)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        protected override void OnLoad(EventArgs e)
        {
            lblUrl.Text = Header;
            // With a working area 1920 wide and a 300-wide form, curX is 1620 and the toast starts
            // just below the working area.
            curX = Screen.PrimaryScreen.WorkingArea.Width - this.Width;
            curY = Screen.PrimaryScreen.WorkingArea.Height;
            this.SetDesktopLocation(curX, curY-AddBottom);
            base.OnLoad(e);
            tUp.Start();
        }

        private void tUp_Tick(object sender, EventArgs e)
        {
            curY -= 5;
            // With a working area 1040 high, a 100-high form and AddBottom 0, the last position
            // set is 940; the next tick reaches 935 and stops.
            if (curY < Screen.PrimaryScreen.WorkingArea.Height - this.Height - AddBottom)
            {
                tUp.Stop();
                return;
            }
            this.SetDesktopLocation(curX, curY);
        }

        private void tWait_Tick(object sender, EventArgs e)
        {
            Timer t = (Timer)sender;
            // Disposing makes the resting delay fire only once.
            t.Stop();
            t.Dispose();
            tDown.Start();
        }

        private void tDown_Tick(object sender, EventArgs e)
        {
            curY += 5;
            // Uses the full screen height, so the toast slides past the taskbar before closing.
            if (curY > Screen.PrimaryScreen.Bounds.Height)
            {
                tDown.Stop();
                this.Close();
                return;
            }
            this.SetDesktopLocation(curX, curY);
        }

        private void BtnToastClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }        

        public void SetHeaderText(string title)
        {
            lblHeader.Text = title;
        }
    }
}
