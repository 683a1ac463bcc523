/*
 * Contract for objects that take part in an enumeration by receiving a poEnumerationManager.
 */
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoEnumerate
    {
        void Enumerate(poEnumerationManager manager);
    }
}
