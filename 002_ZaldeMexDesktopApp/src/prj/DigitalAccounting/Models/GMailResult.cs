/*
 * Holds one Gmail message result with its attachments, with every value stored as text, including
 * the file total, and Greek captions for its grid columns.
 */
using System.ComponentModel;

namespace ZaldeMex.DesktopApp.Models
{
    public class GMailResult
    {
        [DisplayName("Φάκελος (Εταιρεία)")]
        public string Folder { get; set; }

        [DisplayName("Μήνυμα")]
        public string Message { get; set; }

        [DisplayName("Συνημμένα Αρχεία")]
        public string Filenames { get; set; }

        [DisplayName("Σύνολο αρχείων")]
        public string Totalfiles { get; set; }
    }
}
