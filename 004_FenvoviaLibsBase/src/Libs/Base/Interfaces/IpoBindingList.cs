/*
 * A disposable binding-list contract over a poDataObjectsCollection. It adds and removes data
 * objects, forwards property and list change notifications, builds and refreshes the collection,
 * ends a new-item edit, and clones itself.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.SqlOM;
using System;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoBindingList : IDisposable
    {
        poDataObjectsCollection Collection { get; }
        void PropertyChanged(poDataObject entity, string propertyName);
        void AddDataObject(poDataObject dataObject);
        void RemoveDataObject(poDataObject dataObject);
        void BuildCollection();
        void EndNew();
        void Refresh();
        IpoBindingList Clone();
        void ListChanged(ListChangedEventArgs e);
    }
}
