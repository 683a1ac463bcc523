/*
 * Holds one scanner run result with its settings, target folder and document count, and Greek
 * column captions except the first, which keeps its English name.
 */
using System.ComponentModel;

namespace ZaldeMex.DesktopApp.Models
{
    public class ScannerResult
    {
        [DisplayName("Scanner")]
        public string Scanner { get; set; }

        [DisplayName("Μαζική Σάρωση")]
        public bool BatchMode { get; set; }

        [DisplayName("Ανάλυση εικόνας (DPI)")]
        public int Dpi { get; set; }

        [DisplayName("Φάκελος (Εταιρεία)")]
        public string Folder { get; set; }

        [DisplayName("Σύνολο παραστατικών")]
        public int Count { get; set; }
    }
}
