/*
 * Exposes one read-only poDataObject through the DataObject property.
 */
using Fenvovia.Libs.Base.DataObjects;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoDataObjectLocator
    {
        poDataObject DataObject { get; }     
    }
}
