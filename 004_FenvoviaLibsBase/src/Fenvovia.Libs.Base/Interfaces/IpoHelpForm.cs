/*
 * Contract for a help view whose shown page is changed by a URL and its parameters.
 */
namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoHelpForm
    {
        void UpdateURL(string url, string urlParams);
    }
}
