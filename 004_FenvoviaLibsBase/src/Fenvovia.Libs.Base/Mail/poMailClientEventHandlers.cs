/*
 * A container for delegate signatures used as mail-client callbacks; the class holds no state.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Mail
{
    public class poMailClientEventHandlers
    {
        /// <summary>
        /// The five tuple items are read by position, so raisers and handlers must agree on their
        /// order.
        /// </summary>
        public delegate void MailEventHandler(Tuple<string, List<poImapFolder>, poMsgObj, string, int> MailObj);
        public delegate void MoveEventHandler(string Moved, bool save, string msgId);
        public delegate void GetUnreadUids(IEnumerable<uint> Uids);
        public delegate void TryToConnect(bool Ok);
    }
}
