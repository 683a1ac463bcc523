using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;

using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.DataObjects {
    public partial class poDataObjectsLogic {
        /// <summary>
        /// Event: PropertyChanged
        /// 
        /// Raised whenever a property of a data object changes.
        /// </summary>
        /// <param name="dataObject"> Data object that raised the event </param>
        /// <param name="propertyName"> Property name that was changed </param>
        /// <param name="value"> New value of the property </param>
        /// <param name="oldValue"> Old value of the property </param>
        public event poPropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the PropertyChanged event handlers.
        /// </summary>
        /// <param name="dataObject"> Data object that raised the event </param>
        /// <param name="propertyName"> Property name that was changed </param>
        /// <param name="value"> New value of the property </param>
        /// <param name="oldValue"> Old value of the property </param>
        internal void OnPropertyChanged(poDataObject dataObject,String propertyName,Object value,Object oldValue) {
            if(PropertyChangeEventsAreEnabled && PropertyChanged != null)
                PropertyChanged(dataObject,propertyName,value,oldValue);
        }
        internal event poPropertyChangedEventExtensionHandler PropertyChangedExtension;

        /// <summary>
        /// Invokes the PropertyChangedExtension event handlers.
        /// </summary>
        /// <param name="dataObject"> Data object that raised the event </param>
        /// <param name="propertyName"> Property name that was changed </param>
        /// <param name="value"> New value of the property </param>
        /// <param name="oldValue"> Old value of the property </param>
        protected internal void OnPropertyChangedExtension(poDataObject dataObject,String propertyName,Object value,Object oldValue) {
            if(PropertyChangeEventsAreEnabled && PropertyChangedExtension != null)
                PropertyChangedExtension(dataObject,propertyName,value,oldValue,PropertyChangeEventsAreEnabled);
        }

        /// <summary>
        /// Creates a connection between two logics to share events.
        /// </summary>
        /// <param name="logic"> Logic that acts as a slave to share events </param>
        /// <param name="handler1"> Event handler for the PropertyChangedExtension event </param>
        /// <param name="handler2"> Event handler for the AfterAddExtension event </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void HookExtensions(poDataObjectsLogic logic,poPropertyChangedEventExtensionHandler handler1,poAfterAddDataObjectEventHandler handler2) {
            logic.PropertyChangedExtension += handler1;
            logic.AfterAddExtension += handler2;
        }
        internal event poAfterAddDataObjectEventHandler AfterAddExtension;

        /// <summary>
        /// Invokes the AfterAddExtension event handlers.
        /// </summary>
        /// <param name="collection"> Collection that raised the event </param>
        /// <param name="dataObject"> Data object that was added to the collection </param>
        protected internal void OnAfterAddExtension(poDataObjectsCollection collection,poDataObject dataObject) {
            if(AfterAddExtension != null)
                AfterAddExtension(collection,dataObject);
        }

        /// <summary>
        /// DataObject Event: InitDataObject
        /// 
        /// Raised after a new data object of that type is added to a list and needs to be initialized.
        /// </summary>
        /// <param name="dataObject"> New data object </param>
        public event Action<poDataObject> InitDataObject;

        /// <summary>
        /// Invokes the InitDataObject event handlers.
        /// </summary>
        /// <param name="dataObject"> New data object </param>
        internal void OnInitDataObject(poDataObject dataObject) {
            if(collectionChangeEventsDisabled == 0 && this.ownerCollection.Storage.DisableEvents == 0 && InitDataObject != null)
                InitDataObject(dataObject);
        }

        /// <summary>
        /// DataObject Event: Delete
        /// </summary>
        /// <param name="dataObject"> Deleted data object </param>
        public event Action<poDataObject> Delete;

        /// <summary>
        /// Invokes the Delete event handlers.
        /// </summary>
        /// <param name="dataObject"> Deleted data object </param>
        internal void OnDelete(poDataObject dataObject) {
            if(collectionChangeEventsDisabled == 0 && this.ownerCollection.Storage.DisableEvents == 0 && Delete != null)
                Delete(dataObject);
        }

        /// <summary>
        /// Accepts changes made to the Data.
        /// </summary>
        public void AcceptChanges() {
            this.ownerCollection.Storage.Data.AcceptChanges();
            IsDirty = false;
        }

        /// <summary>
        /// Disables foreign key constraints.
        /// </summary>
        public void DisableConstraints() {
            this.ownerCollection.Storage.Data.EnforceConstraints = false;
        }

        /// <summary>
        /// Enables foreign key constraints.
        /// </summary>
        public void EnableConstraints() {
            this.ownerCollection.Storage.Data.EnforceConstraints = true;
        }

        public bool EnforceConstraints { get { return this.ownerCollection.Storage.Data.EnforceConstraints; } }

        internal void OnSchemaChanged() {
        }
        public bool PropertyChangeEventsAreEnabled { get { return propertyChangeEventsDisabled == 0; } }
        public void DisablePropertyChangeEvents() {
            ++propertyChangeEventsDisabled;
        }
        public void EnablePropertyChangeEvents() {
            --propertyChangeEventsDisabled;
        }
        public void DisableCollectionChangeEvents() {
            ++collectionChangeEventsDisabled;
        }
        public void EnableCollectionChangeEvents() {
            --collectionChangeEventsDisabled;
        }

        /// <summary>
        /// DataObject Event: BeforeDelete
        /// </summary>
        /// <param name="dataObject"> Deleted data object </param>
        public event Action<poDataObject> BeforeDelete;

        /// <summary>
        /// Invokes the BeforeDelete event handlers.
        /// </summary>
        /// <param name="dataObject"> Deleted data object </param>
        internal void OnBeforeDelete(poDataObject dataObject) {
            if(collectionChangeEventsDisabled == 0 && this.ownerCollection.Storage.DisableEvents == 0 && BeforeDelete != null)
                BeforeDelete(dataObject);
        }
        public event Action<poDataObject> AfterDelete;
        internal void OnAfterDelete(poDataObject dataObject) {
            if(collectionChangeEventsDisabled == 0 && this.ownerCollection.Storage.DisableEvents == 0 && AfterDelete != null)
                AfterDelete(dataObject);
        }

        /// <summary>
        /// DataObject Event: Add
        /// </summary>
        /// <param name="dataObject"> New data object added to list</param>
        public event Action<poDataObject> Add;

        /// <summary>
        /// Invokes the Add event handlers.
        /// </summary>
        /// <param name="dataObject"> New data object added to list </param>
        internal void OnAdd(poDataObject dataObject) {
            if(collectionChangeEventsDisabled == 0 && this.ownerCollection.Storage.DisableEvents == 0 && Add != null)
                Add(dataObject);
        }
        public event Action<poDataObjectsCollection,poDataObject> BeforeAdd;

        /// <summary>
        /// Invokes the BeforeAdd event handlers.
        /// </summary>
        /// <param name="collection"> Collection that raised the event </param>
        /// <param name="dataObject"> Added data object </param>
        internal void OnBeforeAdd(poDataObjectsCollection collection,poDataObject dataObject) {
            if(collectionChangeEventsDisabled == 0 && this.ownerCollection.Storage.DisableEvents == 0 && BeforeAdd != null)
                BeforeAdd(collection,dataObject);
        }
        public event Action<poDataObjectsCollection,poDataObject> AfterAdd;
        internal void OnAfterAdd(poDataObjectsCollection collection,poDataObject dataObject) {
            if(collectionChangeEventsDisabled == 0 && this.ownerCollection.Storage.DisableEvents == 0 && AfterAdd != null)
                AfterAdd(collection,dataObject);
        }

        internal bool EventsAreEnabled { get { return eventsDisabled == 0; } }
        internal void DisableEvents() {
            ++eventsDisabled;
        }
        internal void EnableEvents() {
            --eventsDisabled;
        }

        /// <summary>
        /// Freezes the views (prevents ListChange events to be propagated).
        /// </summary>
        public void FreezeViews() {
            ++viewsFrozen;
        }

        /// <summary>
        /// Unfreezes the views (ONLY unfreezes the view once, because it rebinds the entire view).
        /// </summary>
        public void UnFreezeViews() {
            --viewsFrozen;
            if(viewsFrozen == 0)
                foreach(IpoBindingList view in ownerCollection.Views)
                    view.ListChanged(new ListChangedEventArgs(ListChangedType.Reset,-1));
        }
        public bool IsFreezed() {
            return viewsFrozen != 0;
        }

        /// <summary>
        /// Event: BeforeMerge
        /// </summary>
        public event Action<DataSet,bool> BeforeMerge;

        /// <summary>
        /// Invokes the BeforeMerge event handlers.
        /// </summary>
        internal void OnBeforeMerge(DataSet dataSet,bool preserveChanges) {
            if(BeforeMerge != null)
                BeforeMerge(dataSet,preserveChanges);
        }
        poDataObjectsTemplatesData dataTemplate;
        public poDataObjectsTemplatesData DataTemplate { get { return dataTemplate; } set { dataTemplate = value; } }
        bool dataTemplateRaiseEvents;

        [DefaultValue(false)]
        public bool DataTemplateRaiseEvents { get { return dataTemplateRaiseEvents; } set { dataTemplateRaiseEvents = value; } }
        internal int viewsFrozen;
        public bool IsDirty { get { return ownerCollection.Storage.Dirty; } set { ownerCollection.Storage.Dirty = value; OnDirtyChanged(); } }
        internal int eventsDisabled;
        internal int collectionChangeEventsDisabled;
        internal int propertyChangeEventsDisabled;
        internal poDataObjectsCollection ownerCollection;
        public poDataObjectsLogic() {
        }
        public Dictionary<String,Object> ExtendedProperties { get { return ownerCollection.Storage.ExtendedProperties; } set { ownerCollection.Storage.ExtendedProperties = value; } }
        public event Action DirtyChanged;
        internal void OnDirtyChanged() {
            if(DirtyChanged != null)
                DirtyChanged();
        }
    }
}
