/*
 * Describes one mail item: its ID, subject, optional date, sender address, and whether it has
 * attachments and has been seen.
 */
using System;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poMailViewInfo
    {
        public string ID { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Nullable, so an item without a date stays null.
        /// </summary>
        public DateTime? Date { get; set; }
        public poMailAddress From { get; set; }
        public bool HasAttachment { get; set; }
        public bool Seen { get; set; }

        public poMailViewInfo()
        {
        }
    }
}
