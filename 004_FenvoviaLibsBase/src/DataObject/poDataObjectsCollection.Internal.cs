namespace Fenvovia.Libs.Base.DataObjects {
  public abstract partial class poDataObjectsCollection {
    /// <summary>
    /// Ends the initialization of a child collection: loads its data objects from the storage.
    /// </summary>
    internal void EndInit() {
      LoadFromStorage();
    }

    /// <summary>
    /// Reloads the data objects after a storage merge.
    /// </summary>
    internal void LoadAfterMerge() {
      LoadFromStorage();
    }

    /// <summary>
    /// Refreshes the views after a storage merge.
    /// </summary>
    internal void RefreshViewsAfterMerge() {
      RefreshViews();
    }
  }
}
