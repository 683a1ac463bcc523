/*
 * Describes a metadata model as a list of table entries. Each entry fixes its table name, kind and
 * per-company flag at construction, and only Folder can be set later. The model collects entries
 * through AddItem and AddRange, which accept duplicates and do no checks. It exposes them through
 * a read-only wrapper, and it receives its app context through an explicit IpoAppContextInit.Init.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
  public class poDataMetadataModelItem
  {
    #region Constructors

    public poDataMetadataModelItem(string tableName, poDataMetadataModelItemKind kind, bool perCompany)
    {
      this.TableName = tableName;
      this.Kind = kind;
      this.PerCompany = perCompany;
    }

    #endregion Constructors

    #region Properties

    public string TableName { get; private set; }

    public poDataMetadataModelItemKind Kind { get; private set; }

    public bool PerCompany { get; private set; }

    /// <summary>
    /// This is the only property that can change after construction, so Folder can be set while the
    /// entry is already in a model.
    /// </summary>
    public string Folder { get; set; }

    #endregion Properties
  }

  public class poDataMetadataModel : IpoAppContextInit
  {
    #region Constructors

    public poDataMetadataModel()
    {
      _items = new List<poDataMetadataModelItem>();
    }

    #endregion Constructors

    #region Fields

    List<poDataMetadataModelItem> _items;

    #endregion Fields

    #region Properties

    public IpoAppContext AppContext { get; private set; }

    /// <summary>
    /// AsReadOnly wraps the live list on each get, so an Items view obtained earlier still shows
    /// entries added afterwards.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<poDataMetadataModelItem> Items
    {
      get
      {
        return _items.AsReadOnly();
      }
    }

    #endregion Properties

    #region Methods

    #region Public

    #region AddItem

    public void AddItem(poDataMetadataModelItem item)
    {
      // No null or duplicate check is done, so adding the same table twice gives two entries.
      _items.Add(item);
    } // AddItem

    #endregion AddItem

    #region AddRange

    public void AddRange(List<poDataMetadataModelItem> items)
    {
      // Adds the items in the order given; List.AddRange throws ArgumentNullException when items
      // is null.
      _items.AddRange(items);
    } // AddRange

    #endregion AddRange

    #endregion Public

    #region Interfaces

    #region IpoAppContextInit

    /// <summary>
    /// Because this is an explicit interface implementation, Init can only be called through an
    /// IpoAppContextInit reference, and the private setter leaves it as the only way to set
    /// AppContext.
    /// </summary>
    void IpoAppContextInit.Init(IpoAppContext appContext)
    {
      this.AppContext = appContext;
    } // Init

    #endregion IpoAppContextInit

    #endregion Interfaces

    #endregion Methods
  }
}
