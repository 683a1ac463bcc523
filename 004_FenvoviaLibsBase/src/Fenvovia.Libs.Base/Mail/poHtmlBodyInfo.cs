/*
 * Pairs HTML body text with its embedded images; Images stays null until a caller assigns a list.
 */
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Mail
{
    public class poHtmlBodyInfo
    {
        public string HtmlText
        {
            get;
            set;
        }

        public List<poEmailBodyImageAttachementInfo> Images
        {
            get;
            set;
        }
    }
}
