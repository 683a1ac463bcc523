/*
 * Release (0, the default) or Debug. This is the type returned by the connector's GetMode.
 */
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Hybrid
{
    public enum poHybridMode
    {
        Release,
        Debug
    }
}
