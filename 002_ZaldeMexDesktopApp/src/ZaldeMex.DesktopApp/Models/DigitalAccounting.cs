/*
 * Records task errors and shows a list of digital accounting log entries in DevExpress grids as
 * master rows, each with one detail relation. DigitalAccountingTaskError keeps a message, an
 * optional stack trace and the time it was created. DigitalAccountingTasks answers the grid's
 * relation queries by row index, using each entry's TaskType to pick the detail result list and to
 * build its caption.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace ZaldeMex.DesktopApp.Models
{
    /// <summary>
    /// The constructors chain toward the parameterless one, so every instance gets a local-time
    /// TimeStamp when it is created.
    /// </summary>
    [Serializable]
	public class DigitalAccountingTaskError
	{
		public DateTime TimeStamp { get; set; }

		public string Message { get; set; }

		public string StackTrace { get; set; }

		public DigitalAccountingTaskError()
		{
			TimeStamp = DateTime.Now;
		}

		public DigitalAccountingTaskError(string Message) : this()
		{
			this.Message = Message;
		}

		/// <summary>
		/// Copies both the exception's message and its stack trace.
		/// </summary>
		public DigitalAccountingTaskError(Exception exception) : this(exception.Message)
		{
			this.StackTrace = exception.StackTrace;
		}

		/// <summary>
		/// Adds the stack trace after a blank line only when it is non-empty; otherwise returns
		/// just the message.
		/// </summary>
		public override string ToString()
		{
			if (!string.IsNullOrEmpty(StackTrace))
			{
				return Message + "\n\n" + StackTrace;
			}
			return Message;
		}
	}
    public class DigitalAccountingTasks : BindingList<DigitalAccountingLogModel>, IRelationList, IRelationListEx

    {
        public int RelationCount => 1;

        /// <summary>
        /// Names the relation after the row's TaskType, for example Scanner; a negative index
        /// yields null.
        /// </summary>
        public string GetRelationName(int index, int relationIndex)
        {
            if (index < 0)
            {
                return null;
            }

			return this[index].TaskType.ToString();
        }

        /// <summary>
        /// Only rows of type Other report an empty detail.
        /// </summary>
        public bool IsMasterRowEmpty(int index, int relationIndex)
        {
			return this[index].TaskType == DigitalAccountingTaskTypeEnum.Other;
        }

        /// <summary>
        /// Other, and any type not listed, falls through to MoveToLedgerResults.
        /// </summary>
        public System.Collections.IList GetDetailList(int index, int relationIndex)
        {
			switch (this[index].TaskType)
			{
				case DigitalAccountingTaskTypeEnum.Scanner:
					return this[index].ScannerResults;
				case DigitalAccountingTaskTypeEnum.SyncFromGDrive:
					return this[index].GDriveResults;
				case DigitalAccountingTaskTypeEnum.SyncFromGMail:
					return this[index].GMailResults;
				case DigitalAccountingTaskTypeEnum.SyncFromΟneDrive:
					return this[index].OneDriveResults;
				case DigitalAccountingTaskTypeEnum.TransferToLedger:
					return this[index].MoveToLedgerResults;
				default:
					return this[index].MoveToLedgerResults;
			}
		}
        /// <summary>
        /// Matches RelationCount: every row has exactly one relation.
        /// </summary>
        public int GetRelationCount(int index)
        {
            return 1;
        }

        /// <summary>
        /// Each caption joins a fixed label for the task type with the text of Started; Other, or
        /// any type not listed, gets null here, unlike in GetDetailList.
        /// </summary>
        public string GetRelationDisplayName(int index, int relationIndex)
        {
            if (index < 0)
            {
                return null;
            }

            var taskModel = this[index];
            var stamp = taskModel.Started.ToString();

            switch (taskModel.TaskType)
            {
                case DigitalAccountingTaskTypeEnum.Scanner:
                    return $"Σάρωση Παραστατικών - {stamp}";
                case DigitalAccountingTaskTypeEnum.SyncFromGDrive:
                    return $"Google Drive - {stamp}";
                case DigitalAccountingTaskTypeEnum.SyncFromGMail:
                    return $"GMail - {stamp}";
                case DigitalAccountingTaskTypeEnum.SyncFromΟneDrive:
                    return $"One Drive - {stamp}";
                case DigitalAccountingTaskTypeEnum.TransferToLedger:
                    return $"Μεταφορά στη Λογιστική - {stamp}";
                default:
                    return null;
            }
        }
    }
}
