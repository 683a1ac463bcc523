/*
 * Holds one logged run of a digital accounting task for DevExpress grids, with its start kind,
 * type, status, times, progress, an optional error and per-source result rows. Display properties
 * derive from Status and the raw times. Start stays blank while the run is Created, and end stays
 * blank until it is Completed or Cancelled. The IDXDataErrorInfo members flag the Error and
 * HasError columns as critical whenever Error is set.
 */
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.ComponentModel;

namespace ZaldeMex.DesktopApp.Models
{
    public class DigitalAccountingLogModel : IComparable<DigitalAccountingLogModel>, IDXDataErrorInfo
    {
        #region Properties

        public Guid Id { get; set; }

        public DigitalAccountingTaskStartKindEnum StartKind { get; set; }

        public DigitalAccountingTaskTypeEnum TaskType { get; set; }

        public DigitalAccountingTaskStatusEnum Status { get; set; }

        public DateTime Started { get; set; }

        public DateTime Ended { get; set; }

        /// <summary>
        /// This is zero when either time still holds its default value, so an unfinished run never
        /// shows a negative span.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                if (Ended != default(DateTime) && Started != default(DateTime))
                    return Ended - Started;

                return TimeSpan.FromTicks(0);
            }
        }

        public int Progress { get; set; }

        public DigitalAccountingTaskError Error { get; set; }

        public bool Scheduled => StartKind == DigitalAccountingTaskStartKindEnum.Scheduled;

        public DateTime? StartedDisplay
        {
            get
            {
                if (Status == DigitalAccountingTaskStatusEnum.Created)
                    return null;

                return Started;
            }
        }

        public DateTime? EndedDisplay
        {
            get
            {
                if (Status == DigitalAccountingTaskStatusEnum.Completed || Status == DigitalAccountingTaskStatusEnum.Cancelled)
                    return Ended;

                return null;
            }
        }

        /// <summary>
        /// Copies Duration into a time of day on a fixed date so the grid can apply a time format.
        /// Only hours down to milliseconds are copied, so a span of 1 day 2 hours shows as 02:00.
        /// </summary>
        public DateTime? DurationDisplay
        {
            get
            {
                return new DateTime(2000, 1, 1, Duration.Hours, Duration.Minutes, Duration.Seconds, Duration.Milliseconds);
            }
        }

        public bool HasError => Error != null;

        public object Result { get; set; }

        public BindingList<MoveToLedgerResult> MoveToLedgerResults { get; set; }

        public BindingList<ScannerResult> ScannerResults { get; set; }

        public BindingList<GMailResult> GMailResults { get; set; }

        public BindingList<GDriveResult> GDriveResults { get; set; }

        public BindingList<OneDriveResult> OneDriveResults { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// All five lists start empty so callers can add rows without null checks.
        /// </summary>
        public DigitalAccountingLogModel()
        {
            MoveToLedgerResults = new BindingList<MoveToLedgerResult>();
            ScannerResults = new BindingList<ScannerResult>();
            GMailResults = new BindingList<GMailResult>();
            GDriveResults = new BindingList<GDriveResult>();
            OneDriveResults = new BindingList<OneDriveResult>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Orders logs by Id alone. A null argument throws when other.Id is read.
        /// </summary>
        public int CompareTo(DigitalAccountingLogModel other)
        {
            return Id.CompareTo(other.Id);
        }

        #endregion

        #region IDXErrorProvider

        public void GetPropertyError(string propertyName, ErrorInfo info)
        {
            if (Error == null)
                return;

            // Only these two column names get the critical error. Its text is the error message
            // followed by a fixed Greek double-click hint.
            if (propertyName.Equals("Error") || propertyName.Equals("HasError"))
            {
                info.ErrorType = ErrorType.Critical;
                info.ErrorText = string.Format("{0}\n{1}", Error.Message, "Κάντε διπλό κλικ για να δείτε περισσότερες λεπτομέρειες");
            }
        }

        /// <summary>
        /// Left empty, so no row-level error is reported.
        /// </summary>
        public void GetError(ErrorInfo info)
        {
        }

        #endregion
    }
}
