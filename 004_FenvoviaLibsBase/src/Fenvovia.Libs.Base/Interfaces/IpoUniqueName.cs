/*
 * Exposes a read-only string that names an object uniquely.
 */
namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoUniqueName
    {
        string UniqueName { get; }
    }
}
