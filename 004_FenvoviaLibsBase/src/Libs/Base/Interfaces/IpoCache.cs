/*
 * A typed cache keyed by string. It can get an item, optionally with a factory delegate that
 * receives the app context, set an item, mark it dirty, clear by type or by predicate, clear
 * everything, and test for existence. Get, Set and Exists require the empty IpoCacheItem marker,
 * but SetDirty and Clear do not.
 */
using System;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoCache
    {
        T Get<T>(string key) where T : IpoCacheItem;
        T Get<T>(string key, Func<IpoAppContext, T> methodGet) where T : IpoCacheItem;
        void SetDirty<T>(string key);
        void Set<T>(string key, T graph) where T : IpoCacheItem;
        void Clear<T>();
        void Clear<T>(Func<string, T, bool> del);
        [EditorBrowsable(EditorBrowsableState.Never)]
        void ClearAll();
        bool Exists<T>(string key) where T : IpoCacheItem;
    }

    public interface IpoCacheItem
    {
    }

    public interface IpoCacheItemWeakEventListener : IpoCacheItem
    {
        /// <summary>
        /// Listener items receive weak events with a ref isDirty flag, so the handler can change
        /// that value for the caller.
        /// </summary>
        void ReceiveWeakEvent(Type managerType, object sender, EventArgs e, ref bool isDirty);
    }
}
