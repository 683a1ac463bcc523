using System.Collections.Generic;

namespace Fenvovia.Libs.Base
{
    public partial class poActionLogger
    {
        /// <summary>
        /// Values handed along with the log between server methods of one process; not sent to the client (null after deserialization).
        /// </summary>
        [System.NonSerialized]
        Dictionary<string, object> _extendedProperties = new Dictionary<string, object>();

        public Dictionary<string, object> ExtendedProperties
        {
            get { return _extendedProperties; }
        }

        public void AddError(string message)
        {
            AddError(message, null);
        }

        public void AddInfo(string message)
        {
            AddInfo(message, null);
        }
    }
}
