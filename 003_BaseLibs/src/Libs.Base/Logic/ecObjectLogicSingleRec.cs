/*
 * Declares an empty generic subclass of poObjectLogicSingleRec<T> that only accepts
 * poDataObjectsCollection types and inherits all of its behavior unchanged.
 */
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Logic;
using System.Runtime.CompilerServices;

namespace ZaldeMex.Libs.Base.Logic
{
    public class ecObjectLogicSingleRec<T> : poObjectLogicSingleRec<T>
        where T : poDataObjectsCollection
    {
    }
}
