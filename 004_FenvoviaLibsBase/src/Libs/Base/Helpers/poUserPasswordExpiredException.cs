/*
 * Exception derived from poException that carries a UserID string. The string round-trips through
 * serialization under its own name, alongside whatever poException itself stores.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Fenvovia.Libs.Base.Helpers
{
    [Serializable()]
    public class poUserPasswordExpiredException
        : poException
    {
        public string UserID { get; set; }

        protected poUserPasswordExpiredException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // A stream written without a UserID entry makes GetString throw, so the exception
            // cannot be restored from it.
            this.UserID = info.GetString(nameof(UserID));
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue(nameof(UserID), this.UserID);

            base.GetObjectData(info, context);
        }
    }
}
