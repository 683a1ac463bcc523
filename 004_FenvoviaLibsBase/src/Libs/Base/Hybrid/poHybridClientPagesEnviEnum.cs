/*
 * Three page categories, Scripts, Controls and Other, numbered 0 to 2.
 */
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Hybrid
{
    public enum poHybridClientPagesEnviEnum
    {
        Scripts,
        Controls,
        Other
    }
}
