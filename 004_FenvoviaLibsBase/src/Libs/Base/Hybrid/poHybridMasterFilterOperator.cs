/*
 * Filter comparison operators, including BitwiseAnd, Like and NotLike. Equal is 0 and therefore
 * the default.
 */
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Hybrid
{
    public enum poHybridMasterFilterOperator
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        LessOrEqual,
        GreaterOrEqual,
        BitwiseAnd,
        Like,
        NotLike
    }
}
