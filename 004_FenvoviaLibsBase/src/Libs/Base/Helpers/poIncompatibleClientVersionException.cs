/*
 * Exception derived from poException that carries a ServerVersion string. The string is written
 * into SerializationInfo beside the inherited data and restored when the exception is
 * deserialized.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Fenvovia.Libs.Base.Helpers
{
    [Serializable()]
    public class poIncompatibleClientVersionException
        : poException
    {
        public string ServerVersion { get; set; }

        protected poIncompatibleClientVersionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Runs after base(info, context) has read the inherited state, and the key must match
            // the one written in GetObjectData.
            this.ServerVersion = info.GetString(nameof(ServerVersion));
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue(nameof(ServerVersion), this.ServerVersion);

            base.GetObjectData(info, context);
        }
    }
}
