/*
 * Holds one Google Drive file result, with every value stored as text, including the size, and
 * Greek captions for its grid columns.
 */
using System.ComponentModel;

namespace ZaldeMex.DesktopApp.Models
{
    public class GDriveResult
    {
        [DisplayName("Φάκελος (Εταιρεία)")]
        public string Folder { get; set; }

        [DisplayName("Όνομασία Αρχείου")]
        public string Filename { get; set; }

        [DisplayName("Μέγεθος")]
        public string Filesize { get; set; }
    }
}
