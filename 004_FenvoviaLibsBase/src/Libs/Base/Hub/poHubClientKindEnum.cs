/*
 * Three client kinds, Win, Web and Mobile, valued 0, 1 and 2.
 */
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Hub
{
    public enum poHubClientKindEnum
    {
        Win,
        Web,
        Mobile
    }
}
