using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Forms
{
    /// <summary>
    /// Το παράθυρο των ειδοποιήσεων (δίπλα στο εικονίδιο): η λίστα των ειδοποιήσεων του χρήστη,
    /// η περιοδική λήψη τους από τον server και τα αναδυόμενα μηνύματα για τις νέες.
    /// </summary>
    public partial class DXfNotificationsStandalone : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Κάθε πότε ελέγχονται οι ειδοποιήσεις (ms).
        /// </summary>
        private const int NotificationsInterval = 5 * 60 * 1000;

        /// <summary>
        /// Πόσα αναδυόμενα μηνύματα δείχνονται μαζί.
        /// </summary>
        private const int MaxToasts = 3;

        public class NotificationItem
        {
            public string Id { get; set; }
            public string Category { get; set; }
            public string Title { get; set; }
            public string Url { get; set; }
            public DateTime Date { get; set; }
        }

        private static DXfNotificationsStandalone _instance;
        private BackgroundWorker _backgroundWorker;

        public static DXfNotificationsStandalone Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new DXfNotificationsStandalone();
                }
                return _instance;
            }
        }

        protected override DevExpress.XtraEditors.FormShowMode ShowMode => DevExpress.XtraEditors.FormShowMode.AfterInitialization;

        #region ctor
        public DXfNotificationsStandalone()
        {
            InitializeComponent();

            VisibleChanged += (s, e) =>
            {
                if (Visible)
                {
                    updateGrid();
                }
            };
        }
        #endregion

        #region Methods
        /// <summary>
        /// Ξεκινά τον περιοδικό έλεγχο για νέες ειδοποιήσεις.
        /// </summary>
        public void StartBackgroundJob()
        {
            if (_backgroundWorker != null)
            {
                return;
            }

            _backgroundWorker = new BackgroundWorker() { WorkerReportsProgress = true };
            _backgroundWorker.DoWork += BackgroundWorker_DoWork;
            _backgroundWorker.ProgressChanged += BackgroundWorker_ProgressChanged;
            _backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Κρύβει το παράθυρο· με keepList = false (αποσύνδεση) αδειάζει και τη λίστα.
        /// </summary>
        public void HidePanel(bool keepList)
        {
            this.SafeInvoke(x =>
            {
                x.Hide();
                if (!keepList)
                {
                    x.gridNotifications.DataSource = new List<NotificationItem>();
                }
            });
        }

        /// <summary>
        /// Ξαναδιαβάζει τις ειδοποιήσεις του χρήστη στη λίστα και ενημερώνει το εικονίδιο
        /// (στο thread του καλούντος· το Task έχει ήδη ολοκληρωθεί όταν επιστρέφει).
        /// </summary>
        public Task updateGrid()
        {
            var items = LoadNotifications();

            AppHelper.Application.UnreadCount = items.Count;
            gridNotifications.SafeInvoke(x => x.DataSource = items);
            AppHelper.Application.SystemTray.RefreshStatus();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Οι ειδοποιήσεις που κρατά το Notifications (root/notifications/notification), νεότερες πρώτα.
        /// </summary>
        private List<NotificationItem> LoadNotifications()
        {
            var path = AppHelper.Application.LocalNotifications._notificationsPath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new List<NotificationItem>();
            }

            return XDocument.Load(path).Root.Element("notifications").Elements("notification")
                .Select(x =>
                {
                    MessageType category;
                    return new NotificationItem()
                    {
                        Id = (string)x.Attribute("id"),
                        Category = Enum.TryParse((string)x.Attribute("category"), out category) ? category.GetDescription() : (string)x.Attribute("category"),
                        Title = (string)x.Element("title"),
                        Url = (string)x.Element("url"),
                        Date = (DateTime?)x.Attribute("date") ?? DateTime.MinValue
                    };
                })
                .OrderByDescending(x => x.Date)
                .ToList();
        }

        private void ShowToasts(Dictionary<string, List<string>> newNotifications)
        {
            int shown = 0;
            foreach (var notification in newNotifications.Take(MaxToasts))
            {
                var toast = new DXfToast();
                toast.Guid = notification.Key;
                toast.SetHeaderText(notification.Value[0]);
                toast.Header = notification.Value[1];
                toast.Url = notification.Value[2];
                toast.AddBottom = shown * toast.Height;
                toast.Show();
                shown++;
            }
        }
        #endregion

        #region Events
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                try
                {
                    if (AppHelper.Application.UserManager.IsUserLoggedIn())
                    {
                        _backgroundWorker.ReportProgress(0, AppHelper.Application.LocalNotifications.ReceiveNotifications());
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                }

                Thread.Sleep(NotificationsInterval);
            }
        }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var newNotifications = (Dictionary<string, List<string>>)e.UserState;
            if (newNotifications.Count > 0)
            {
                AppHelper.Application.SystemTray.LoadNewNotifications(newNotifications);
                ShowToasts(newNotifications);
            }
            updateGrid();
        }

        private void gViewNotifications_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            var item = gViewNotifications.GetRow(e.RowHandle) as NotificationItem;
            if (item == null)
            {
                return;
            }

            Uri linkUri;
            if (!string.IsNullOrEmpty(item.Url) && Uri.TryCreate(item.Url, UriKind.Absolute, out linkUri)
                && (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(linkUri.AbsoluteUri);
            }

            AppHelper.Application.LocalNotifications.DeleteNotification(item.Id);
            updateGrid();
        }

        private void DXfNotificationsStandalone_Load(object sender, EventArgs e)
        {
            var area = Screen.PrimaryScreen.WorkingArea;
            SetDesktopLocation(area.Right - Width, area.Bottom - Height);
        }

        /// <summary>
        /// Το παράθυρο μένει στο παρασκήνιο όταν το κλείνει ο χρήστης.
        /// </summary>
        private void DXfNotificationsStandalone_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && !AppHelper.Application.ClosingApplication)
            {
                e.Cancel = true;
                Hide();
            }
        }
        #endregion
    }
}
