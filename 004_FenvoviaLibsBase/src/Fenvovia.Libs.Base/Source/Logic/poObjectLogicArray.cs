/*
 * Adds change broadcasting to cache clearing for collection logic. The base clearing runs first.
 * Then a "Fenvovia.DataChange" broker message goes through the hub server for the object's own
 * CacheKey, if set, followed by one message per related key.
 */
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.GlobalResources;
using System.Linq.Expressions;

namespace Fenvovia.Libs.Base.Logic
{
    public class poObjectLogicArray<T> : poObjectLogicData<T>, IpoObjectLogicArray where T : poDataObjectsCollection
    {
        protected override void ClearRelatedCacheKeys()
        {
            base.ClearRelatedCacheKeys();

            // A null or empty CacheKey skips only this message; related keys are still announced
            // below.
            if (!string.IsNullOrEmpty(CacheKey))
            {
                // DataChange broker bericht versturen
                Hub.poHubServer.Instance.Send(Hub.poHubMessageFactory.CreateBrokerMessage("Fenvovia.DataChange", CacheKey));
            }

            // Read after the base call, so only keys the base leaves in RelatedCacheKeys are sent,
            // one message per entry, duplicates included.
            foreach (string item in RelatedCacheKeys)
            {
                // DataChange broker bericht versturen
                Hub.poHubServer.Instance.Send(Hub.poHubMessageFactory.CreateBrokerMessage("Fenvovia.DataChange", item));
            }
        }
    }
}
