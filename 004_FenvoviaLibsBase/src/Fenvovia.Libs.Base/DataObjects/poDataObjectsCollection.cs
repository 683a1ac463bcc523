/*
 * A typed collection of data objects that sits over an untyped base collection. Creation, adding
 * and indexing pass through to the base members and cast the results to T. Copy clones the storage
 * DataSet and gives every field whose default is "@@NewGuid" a fresh sequential GUID. It then
 * writes each new key into related child rows and deeper descendant tables, and marks the
 * rewritten rows as added so they read as new inserts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.DataObjects
{
	public partial class poDataObjectsCollection<T> : poDataObjectsCollection, IEnumerable<T> where T : poDataObject
	{
		public poDataObjectsCollectionView<T> DefaultView => (poDataObjectsCollectionView<T>) BaseView;

		internal override System.Collections.IEnumerable CreateView()
		{
			return poDataObjectsFactory.CreateView<T>(this);
		}

	    internal static Type GetEntityType()
	    {
	        return typeof (T);
	    }

		public T New()
		{
			return (T) NewInternal();
		}

		/// <summary>
		/// init runs on the row NewInternal has already produced, and before that row is returned.
		/// </summary>
		public T New(Action<T> init)
		{
			var row = (T)NewInternal();
			init(row);
			return row;
		}

		public void Add(T dataObject)
		{
			AddInternal(dataObject);
		}
		
		/// <summary>
		/// The Type argument is ignored; the indexer always returns this collection itself.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public poDataObjectsCollection<T> this[Type t]
		{
			get { return this; }
		}

		/// <summary>
		/// An element that is not a T comes back as null here, whereas the enumerator's cast would
		/// throw.
		/// </summary>
		public T this[int index] => List[index] as T;

	    /// <summary>
	    /// Each read builds a new list, so the result is a snapshot that later adds do not change.
	    /// </summary>
	    public System.Collections.ObjectModel.ReadOnlyCollection<T> DataObjects => List.Cast<T>().ToList().AsReadOnly();

		public new IEnumerator<T> GetEnumerator()
		{
			foreach (var t in List)
				yield return (T) t;
		}

		public static DataSet Copy(poDataObjectsCollection<T> inCollection)
		{
			DataSet outCollection = new DataSet();
			outCollection = inCollection.Storage.Data.Copy();

			// Constraints are off so that keys can be rewritten in any order, and AcceptChanges
			// makes every row Unchanged, which SetAdded below requires.
			outCollection.EnforceConstraints = false;
			outCollection.AcceptChanges();

			var AppContext = inCollection.AppContext;

			foreach (DataTable dt in outCollection.Tables)
			{
				poSchemaDbTable dbTable = null;

				// The schema comes from the cached table info, with a custom table lookup as the
				// fallback; a table with neither keeps its rows as they are.
				var dbTableInfo = AppContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(dt.TableName);
				if (dbTableInfo != null)
				{
					dbTable = dbTableInfo.DbTable;
				}
				else
				{
					dbTable = poSys.GetCustomTable(AppContext, dt.TableName);
				}

				if (dbTable != null)
				{
					var keyFields = dbTable.Fields.Where(p => !poSys.IsNull(p.DefaultValue) && Convert.ToString(p.DefaultValue) == "@@NewGuid").ToList();
					if (keyFields != null && keyFields.Count != 0)
					{
						foreach (DataRow row in dt.Rows)
						{
							foreach (var keyField in keyFields)
							{
								var oldID = Convert.ToString(row[keyField.Name]);
								var newID = poSys.SequentialGuid();
								row[keyField.Name] = newID;

								// Only single-column relations whose parent column is this key
								// field, compared case-insensitively, get the new key pushed down.
								foreach (DataRelation rel in dt.ChildRelations)
								{
									if (
										rel.ParentColumns.Length == 1 &&
										rel.ParentColumns[0].ColumnName.ToUpper() == keyField.Name.ToUpper() &&
										rel.ChildColumns.Length == 1
									)
									{
										var childColName = rel.ChildColumns[0].ColumnName;

										foreach (DataRow childRow in row.GetChildRows(rel))
										{
											childRow[childColName] = row[keyField.Name];
											childRow.AcceptChanges();
										}

										// Descendant tables that hold the same column name with
										// the old ID are rewritten too.
										UpdateChildRow(rel.ChildTable, childColName, oldID, newID);
									}
								}
							}
							inCollection.Storage.OwnerCollection.PrepareCopyRow(row);
							row.AcceptChanges();
							row.SetAdded();
						}
					}
				}
			}

			inCollection.Storage.OwnerCollection.PrepareCopy(outCollection);

			return outCollection;
		}


		/// <summary>
		/// Walks every descendant table and replaces oldID with newID in any column named
		/// childColName, accepting each change. A table with no child relations ends that branch of
		/// the recursion.
		/// </summary>
		static void UpdateChildRow(DataTable childTable, string childColName, string oldID, string newID)
		{
			if (childTable.ChildRelations.Count == 0)
			{
				return;
			}
			foreach (DataRelation rel in childTable.ChildRelations)
			{
				if (rel.ChildTable.Columns.IndexOf(childColName) >= 0)
				{
					foreach (var row in rel.ChildTable.AsEnumerable().Where(p => poSys.IsEquals(Convert.ToString(p[childColName]), oldID))
						)
					{
						row[childColName] = newID;
						row.AcceptChanges();
					}
				}
				UpdateChildRow(rel.ChildTable, childColName, oldID, newID);
			}
		}
	}


}
