/*
 * Abstract data-center service exposing one read-only farm name.
 */
using Fenvovia.Libs.Base.DataCenter;

namespace Fenvovia.Libs.Base.DataCenter.Helpers
{
    public abstract class poInfoDCService : poDataCenterServiceBase
    {
        public abstract string FarmName { get; }
    }
}
