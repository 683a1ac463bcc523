/*
 * Device kinds Mobile, Web and Desktop. Mobile, at 0, is the default.
 */
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Hybrid
{
    public enum poHybridDeviceType
    {
        Mobile,
        Web,
        Desktop
    }
}
