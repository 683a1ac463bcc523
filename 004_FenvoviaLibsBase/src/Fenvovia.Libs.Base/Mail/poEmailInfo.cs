using System;

namespace Fenvovia.Libs.Base.Mail
{
    /// <summary>
    /// A message read from an IMAP folder (IpoImapMailClient.getMessageByUid)
    /// </summary>
    [Serializable]
    public class poEmailInfo
    {
    }
}
