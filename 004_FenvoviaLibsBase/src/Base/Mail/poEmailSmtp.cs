/*
 * Event data reporting how a mail send ended: success, cancellation, any exception, and an app
 * context flagged as cloned or not.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Mail
{
    public class poSmptMailEventArgs : EventArgs
    {
        public bool Success { get; set; }
        public bool Canceled { get; set; }
        public Exception Error { get; set; }
        public IpoAppContext AppContext { get; set; }
        public bool ClonedAppContext { get; set; }

        /// <summary>
        /// Leaves every property at its default: false flags, null Error and AppContext.
        /// </summary>
        public poSmptMailEventArgs()
           : base()
        {

        }
    }
}
