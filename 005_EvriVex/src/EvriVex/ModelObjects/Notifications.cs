/*
 * Notification kinds for EvriVex: Types holds one string constant per kind, and for each kind a
 * nested class with a matching name carries that kind's payload as plain string properties.
 */
using Fenvovia.Libs.Base;
using System;

namespace EvriVex.ModelObjects.Notifications
{
    public class acNotification
    {
        /// <summary>
        /// The constant values are not always the nested class names, since the three share-account
        /// kinds use shortened strings such as "ShareAccountReq", so match against these constants
        /// rather than a class name.
        /// </summary>
        public class Types
        {
            public const String Conflict = "Conflict";
            public const String Sync = "Sync";
            public const String ShareAccountRequest = "ShareAccountReq";
            public const String ShareAccountConfirm = "ShareAccountConf";
            public const String ShareAccountDelete = "ShareAccountDel";
            public const String UnverifiedAccount = "UnverifiedAccount";
        }

        public class Conflict
        {
            public String Number { get; set; }
            public String Controller { get; set; }
            public String Action { get; set; }
        }

        public class Sync
        {
            /// <summary>
            /// Date is held as a string, and no format for it is fixed here.
            /// </summary>
            public string Date {get;set;}
        }

        public class ShareAccountRequest
        {
            public string Name { get; set; }
            public string Req { get; set; }
        }

        public class ShareAccountConfirm
        {
            public string Name { get; set; }
            public string Conf { get; set; }
        }

        public class ShareAccountDelete
        {
            public string Name { get; set; }
            public string Del { get; set; }
        }

        public class UnverifiedAccount
        {
            public string Status { get; set; }
        }
    }
}
