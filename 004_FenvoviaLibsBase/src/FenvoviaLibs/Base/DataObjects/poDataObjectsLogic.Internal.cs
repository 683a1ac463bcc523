using System;
using System.Data;

namespace Fenvovia.Libs.Base.DataObjects {
    public partial class poDataObjectsLogic {
        /// <summary>
        /// Collection owning this logic (the root collection of the storage).
        /// </summary>
        internal poDataObjectsCollection ItemsColl { get { return ownerCollection; } set { ownerCollection = value; } }

        /// <summary>
        /// While not zero, property changes run no rules (OnPropertyChanged handlers) and are not propagated to the parent.
        /// </summary>
        internal int DisableOnPropertyChangeEvent;

        /// <summary>
        /// Not zero while Add/Delete event handlers run; the collection's own add/delete hooks are not called then.
        /// </summary>
        internal int IsTriggerRecursion;

        /// <summary>
        /// Not zero while the views are frozen: they do not propagate ListChanged.
        /// </summary>
        internal int mnEnableListChangedEvent { get { return viewsFrozen; } }

        internal void ToggleRulesExecutionOff() {
            ++DisableOnPropertyChangeEvent;
        }
        internal void ToggleRulesExecutionOn() {
            --DisableOnPropertyChangeEvent;
        }

        /// <summary>
        /// A changed field is propagated to the forward fields of the parent only while rules are executed.
        /// </summary>
        internal bool IUpdateForwardChildExecuting() {
            return DisableOnPropertyChangeEvent == 0;
        }

        internal void TryTriggerOnPropertyChangeExtensions(poDataObject dataObject,String propertyName,Object value,Object oldValue) {
            OnPropertyChanged(dataObject,propertyName,value,oldValue);
        }
        internal void OnInitDataObjectInternal(poDataObject dataObject) {
            OnInitDataObject(dataObject);
        }
        internal void AddingNewInternal(poDataObjectsCollection collection,poDataObject dataObject) {
            OnBeforeAdd(collection,dataObject);
        }
        internal void NotifyDataObjectAdd(poDataObjectsCollection collection,poDataObject dataObject) {
            OnAfterAdd(collection,dataObject);
        }
        internal void DataObjectAddInternal(poDataObject dataObject) {
            ++IsTriggerRecursion;
            try {
                OnAdd(dataObject);
            } finally {
                --IsTriggerRecursion;
            }
        }
        internal void DataObjectRemoveInternal(poDataObject dataObject) {
            ++IsTriggerRecursion;
            try {
                OnDelete(dataObject);
            } finally {
                --IsTriggerRecursion;
            }
        }
        internal void ExecuteRuleBeforeDelete(poDataObject dataObject) {
            OnBeforeDelete(dataObject);
        }
        internal void ExecuteRuleAfterDelete(poDataObject dataObject) {
            OnAfterDelete(dataObject);
        }

        /// <summary>
        /// Before a storage merge.
        /// </summary>
        internal void ExecuteBeforeMerge(DataSet data,bool clear) {
            OnBeforeMerge(data,clear);
        }

        /// <summary>
        /// After the merged data is loaded into the collection.
        /// </summary>
        internal void ExecuteSchemaChanged() {
            OnSchemaChanged();
        }

        /// <summary>
        /// After a whole storage (snapshot) is merged.
        /// </summary>
        internal void ExecuteDirtyChanged() {
            OnDirtyChanged();
        }
    }
}
