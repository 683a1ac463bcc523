/*
 * Creates an IpoForm from poFormArgs to present a visual viewer.
 */
namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoVisualViewer
    {
        IpoForm CreateForm(poFormArgs args);
    }
}
