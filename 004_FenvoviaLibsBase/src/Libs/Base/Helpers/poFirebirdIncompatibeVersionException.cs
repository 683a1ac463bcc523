/*
 * Exception derived from poException that carries an FbOdsVersion string and keeps it across
 * runtime serialization: GetObjectData stores it under its name, and the protected constructor
 * reads it back.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Fenvovia.Libs.Base.Helpers
{
    [Serializable()]
    public class poFirebirdIncompatibeVersionException
        : poException
    {
        public string FbOdsVersion { get; set; }

        protected poFirebirdIncompatibeVersionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.FbOdsVersion = info.GetString(nameof(FbOdsVersion));
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // This key must match the one the constructor reads, because GetString throws when the
            // entry is absent.
            info.AddValue(nameof(FbOdsVersion), this.FbOdsVersion);

            base.GetObjectData(info, context);
        }
    }
}
