using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable()]
    public class poEmailResult
    {
        /// <summary>
        /// Gets or sets if the apropiate operation was Completed successfully or not
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// Gets or sets the email history item trackable info
        /// </summary>
        public poEmailHistory EmailHistory { get; set; }
        /// <summary>
        /// Gets or sets a list of messages, usualy containing the errors.
        /// </summary>
        public List<string> Errors { get; set; }

        public poEmailResult()
            : base()
        {
            this.Errors = new List<string>();
            this.EmailHistory = new Mail.poEmailHistory();
        }
    }
}
