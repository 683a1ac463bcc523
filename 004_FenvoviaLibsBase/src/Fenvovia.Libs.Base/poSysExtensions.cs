using System;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// poSys helpers called as extension methods
    /// </summary>
    public static class poSysExtensions
    {
        public static void SilentException(this Exception ex)
        {
            poSys.SilentException(ex);
        }

        public static byte[] Serialize(this object graph, bool compress)
        {
            return poSys.Serialize(graph, compress);
        }

        public static T Deserialize<T>(this byte[] data, bool compress)
        {
            return poSys.Deserialize<T>(data, compress);
        }
    }
}
