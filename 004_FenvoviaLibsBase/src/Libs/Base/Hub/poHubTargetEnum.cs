/*
 * Target kinds for the hub. Undefined is 0, so it is the default value.
 */
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Hub
{
    public enum poHubTargetEnum
    {
        Undefined,
        User,
        Device,
        Group
    }
}
