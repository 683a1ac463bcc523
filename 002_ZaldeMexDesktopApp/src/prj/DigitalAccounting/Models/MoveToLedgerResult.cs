/*
 * Holds the per-file outcome of a move-to-ledger run as text codes, a duration and a flag, with
 * Greek captions that the grid reads for its columns.
 */
using System;
using System.ComponentModel;

namespace ZaldeMex.DesktopApp.Models
{
    public class MoveToLedgerResult
    {
        [DisplayName("Όνομασία Αρχείου")]
        public string Filename { get; set; }

        [DisplayName("Εταιρεία")]
        public string Cmpcode { get; set; }

        [DisplayName("Υποκατάστημα")]
        public string BranchCode { get; set; }

        [DisplayName("Διάρκεια")]
        public TimeSpan Duration { get; set; }

        [DisplayName("Προεργασία")]
        public bool PreProcessed { get; set; }
    }
}
