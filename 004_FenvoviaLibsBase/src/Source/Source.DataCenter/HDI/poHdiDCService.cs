/*
 * Abstract data-center service: derive a machine hash code from a key, and check a hash key
 * against a serial.
 */
using Fenvovia.Libs.Base.DataCenter;

namespace Fenvovia.Libs.Base.DataCenter.Helpers
{
    public abstract class poHdiDCService : poDataCenterServiceBase
    {
        public abstract string GetMachineHashCode(string akey);

        public abstract bool ValidateHashKey(string hashkey, string serial);
    }
}
