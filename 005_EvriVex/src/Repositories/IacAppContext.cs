/*
 * Exposes the app server client and a step that registers services.
 */
using EvriVex.ModelObjects;
using EvriVex.Helpers.Classic;

namespace EvriVex.Repositories
{
    public interface IacAppContext
    {
        IacAppServer GetAppServer { get; }
        void RegisterServices();

    }
}
