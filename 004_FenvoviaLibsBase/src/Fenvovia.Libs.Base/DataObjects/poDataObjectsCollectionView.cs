/*
 * Presents a data-object collection as a bindable list of view wrappers for grid-style binding.
 * Each view registers itself in the collection's Views list. It is rebuilt from the collection on
 * construction and on Refresh, and updated through the IpoBindingList add, remove,
 * property-changed and end-new calls. Adding, cancelling and removing rows are passed on to the
 * collection and the data objects. A set of guard flags stops nested calls and unwanted
 * ListChanged events while these operations run.
 */
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data;


namespace Fenvovia.Libs.Base.DataObjects
{
    /// <summary>
    /// Item properties and list name come from the wrapped collection, so bound controls see the
    /// data object's properties rather than the view wrapper's.
    /// </summary>
    public class poDataObjectsCollectionView<T> : BindingList<poDataObjectView<T>>, IpoBindingList, IDisposable, ITypedList where T : poDataObject
    {
        #region Member Variables
        private poDataObjectsCollection<T> mCollection;

        /// <summary>
        /// Set while the collection ends a new item, so OnListChanged stays quiet during that work.
        /// </summary>
        private bool mListChangedForGrid;
        private bool mListCancel;
        private bool mListSet;
        private bool mRemove;
        /// <summary>
        /// Set during a rebuild, so OnListChanged drops events and EndNew does nothing until the
        /// rebuild has finished.
        /// </summary>
        private bool mListBuild;
        private bool mInConstruction;
        #endregion

        #region CTOR
        public poDataObjectsCollectionView(poDataObjectsCollection<T> collection)
        {
            // Setting AllowEdit, AllowNew and AllowRemove raises a Reset ListChanged each time,
            // and this flag drops those events.
            mInConstruction = true;
            mCollection = collection;
            mCollection.Views.Add(this);

            AllowEdit = true;
            AllowNew = true;
            AllowRemove = true;

            mInConstruction = false;

            ((IpoBindingList)this).BuildCollection();
        }

        /// <summary>
        /// Only unregisters from the collection's Views; the items and the collection stay as they
        /// are.
        /// </summary>
        public void Dispose()
        {
            if (mCollection != null)
            {
                mCollection.Views.Remove(this);
            }
        }
        #endregion

        #region Interface Methods
        poDataObjectsCollection IpoBindingList.Collection
        {
            get
            {
                return mCollection;
            }
        }
        #endregion

        #region ITypedList Interface Methods
        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return ((ITypedList)mCollection).GetItemProperties(listAccessors);
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            return ((ITypedList)mCollection).GetListName(listAccessors);
        }
        #endregion

        #region Protected Methods
        protected override object AddNewCore()
        {
            // BindingList inserts the item by calling EndNew on any pending new row first;
            // mListSet makes that EndNew return at once.
            mListSet = true;

            try
            {
                poDataObjectView<T> view = new poDataObjectView<T>(this, mCollection.New());
                base.Add(view);
                return view;
            }
            finally
            {
                mListSet = false;
            }
        }

        /// <summary>
        /// Calls base.RemoveItem directly, skipping the override, so Delete is not called again on
        /// an object that is already deleted. Nothing happens unless the object exists in the
        /// backend.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ForceRemoveDeletedDataObject(poDataObject dataObject)
        {
            if (dataObject.ExistsInBackend())
            {
                poDataObjectView<T> view = this.FirstOrDefault(p => p.DataObject == dataObject);
                if (view != null)
                {
                    base.RemoveItem(this.IndexOf(view));
                }
            }
        }

        protected override void RemoveItem(int index)
        {
            // Nested calls, for example from RemoveDataObject while a delete is in progress, are
            // ignored.
            if (mRemove)
            {
                return;
            }

            try
            {
                mRemove = true;

                // Removing a row through the list deletes its data object, except during
                // CancelNew, where CancelNew handles deletion itself.
                if (!mListCancel)
                {
                    base[index].DataObject.Delete();
                }

                base.RemoveItem(index);
            }
            finally
            {
                mRemove = false;
            }
        }

        /// <summary>
        /// Events are dropped during construction and rebuilds, while the collection ends a new
        /// item, and while the collection logic's counter is non-zero.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // list chnaged für die grids itemChnaged unterdrücken, wird sonst zwei mal gefeuert
            if (mInConstruction || mListBuild || mListChangedForGrid || mCollection.Logic.mnEnableListChangedEvent != 0)
            {
                return;
            }

            base.OnListChanged(e);
        }

        protected override bool SupportsChangeNotificationCore
        {
            get
            {
                return true;
            }
        }

        public override void EndNew(int itemIndex)
        {
            // The storage can suspend EndNew through its counter; while that counter is non-zero
            // the call is ignored completely.
            if (mCollection.Storage.mnSuspendEndNew != 0)
            {
                return;
            }

            // Indices outside the list are ignored, e.g. with Count 3 an itemIndex of 3 returns
            // here.
            if (mListSet || mListCancel || mListBuild || mRemove || itemIndex < 0 || itemIndex > Count - 1)
            {
                return;
            }

            try
            {
                mListChangedForGrid = true;

                // Only an object that is still Detached and not yet in the backend is passed to
                // the collection; rows that were already committed only reach base.EndNew.
                if (this[itemIndex].DataObject.DataObjectState == poDataObjectState.Detached && !this[itemIndex].DataObject.ExistsInBackend())
                {
                    mCollection.EndNew((poDataObject)this[itemIndex].DataObject);
                }
            }
            finally
            {
                mListChangedForGrid = false;
            }

            base.EndNew(itemIndex);
        }

        /// <summary>
        /// mListCancel makes RemoveItem, which base.CancelNew calls for the pending row, skip
        /// Delete so the object is not deleted twice.
        /// </summary>
        public override void CancelNew(int itemIndex)
        {
            mListCancel = true;

            try
            {
                poDataObjectView<T> view = this[itemIndex];

                base.CancelNew(itemIndex);

                if (view != null)
                {
                    // Rows that are neither New nor Detached are left as they are after
                    // base.CancelNew.
                    if (view.DataObject.DataObjectState != poDataObjectState.New && view.DataObject.DataObjectState != poDataObjectState.Detached)
                    {
                        return;
                    }
                    else
                    {
                        view.DataObject.Delete();
                    }
                }

                // The object is removed from the collection, from the storage's DataTable rows and
                // from this list, each step running only when the item is still there.
                if (view.DataObject.DataObjectState == poDataObjectState.New || view.DataObject.DataObjectState == poDataObjectState.Detached)
                {
                    if (mCollection.DataObjects.Contains(view.DataObject))
                    {
                        mCollection.Remove((poDataObject)view.DataObject);
                    }

                    if (mCollection.Storage.Data.Tables[mCollection.Structure.TableName].Rows.Cast<DataRow>().ToList().Contains(view.DataObject.DataRow))
                    {
                        mCollection.Storage.Data.Tables[mCollection.Structure.TableName].Rows.Remove(view.DataObject.DataRow);
                    }

                    if (this.Contains(view))
                    {
                        this.Remove(view);
                    }
                }
            }
            finally
            {
                mListCancel = false;
            }
        }

        /// <summary>
        /// Commits only the first Detached object found: it ends its edit and then runs the list's
        /// EndNew for that index.
        /// </summary>
        void IpoBindingList.EndNew()
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].DataObject.DataObjectState == poDataObjectState.Detached)
                {
                    this[i].DataObject.EndEdit();
                    this.EndNew(i);
                    break;
                }
            }
        }

        void IpoBindingList.Refresh()
        {
            ((IpoBindingList)this).BuildCollection();
        }

        /// <summary>
        /// Raises ItemChanged at the entity's index; OnListChanged may still drop it under its
        /// guard conditions.
        /// </summary>
        void IpoBindingList.PropertyChanged(poDataObject entity, string propertyName)
        {
            poDataObjectView<T> view = this.FirstOrDefault(p => p.DataObject == entity);
            if (view != null)
            {
                int index = this.IndexOf(view);
                if (index != -1)
                {
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
                }
            }
        }

        /// <summary>
        /// A new object gets a view appended; one already shown only raises ItemChanged, so a call
        /// repeated for the same object adds no duplicates.
        /// </summary>
        void IpoBindingList.AddDataObject(poDataObject dataObject)
        {
            poDataObjectView<T> view = this.FirstOrDefault(p => p.DataObject == dataObject);
            if (view == null)
            {
                poDataObjectView<T> newView = new poDataObjectView<T>(this, (T)dataObject);
                base.Add(newView);
            }
            else if (view != null)
            {
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.IndexOf(view)));
            }
        }

        void IpoBindingList.RemoveDataObject(poDataObject dataObject)
        {
            // Skipped while RemoveItem is running; otherwise RemoveAt goes through the RemoveItem
            // override, which deletes the data object.
            if (mRemove)
            {
                return;
            }

            poDataObjectView<T> view = this.FirstOrDefault(p => p.DataObject == dataObject);
            if (view != null)
            {
                int index = this.IndexOf(view);
                this.RemoveAt(index);
            }
        }

        void IpoBindingList.BuildCollection()
        {
            // While this flag is set, the Reset events from Clear and the first ResetBindings are
            // dropped. Only the ResetBindings after the flag is cleared reaches bound controls.
            mListBuild = true;

            try
            {
                // BindingList clearing does not go through RemoveItem, so the data objects are not
                // deleted here.
                this.Clear();
                ResetBindings();
                this.ClearItems();

                foreach (T dataObject in mCollection)
                {
                    poDataObjectView<T> view = new poDataObjectView<T>(this, dataObject);
                    base.Add(view);
                }
            }
            finally
            {
                mListBuild = false;
            }

            ResetBindings();
        }

        /// <summary>
        /// Returns a separate view over the same collection; it registers itself in Views and
        /// builds its own items.
        /// </summary>
        public IpoBindingList Clone()
        {
            return new poDataObjectsCollectionView<T>(mCollection);
        }

        void IpoBindingList.ListChanged(ListChangedEventArgs e)
        {
            OnListChanged(e);
        }

        protected override bool SupportsSearchingCore
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Linear scan using Object.Equals, so a null key matches a null property value. The result
        /// is the first matching index, or -1 if nothing matches.
        /// </summary>
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (Object.Equals(prop.GetValue(this[i]), key))
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

    }//poDataObjectsCollectionView
}//Fenvovia.Libs.Base.DataObjects
