/*
 * Serializable holder for a collection's DataSet, its collection type, a secondary-cache flag and
 * extended properties. A snapshot serializes the whole storage with BinaryFormatter, and restoring
 * it goes through Merge with clear. Merge pauses the owner collection's events and constraints,
 * merges the data, reloads the owner's objects and then refreshes its views. OwnerCollection is
 * not serialized, so it must be set before Merge or RestoreSnapshot runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.DataObjects
{
	[Serializable]
	public partial class poDataObjectsStorage
	{
		DataSet _data;

		/// <summary>
		/// Counts Merge calls in progress; the finally block brings it back to its earlier value
		/// even when a merge throws.
		/// </summary>
		[NonSerialized]
		internal int MergeDepth;

		[NonSerialized]
		internal poDataObjectsCollection OwnerCollection;

		Type _collectionType;
		bool _useSecondaryCache;
		Dictionary<string, object> _extendedProperties;

		public poDataObjectsStorage()
		{
			Data = new DataSet();
			
			ExtendedProperties = new Dictionary<string, object>();
		}


		/// <summary>
		/// Every value in ExtendedProperties has to be serializable, or Serialize throws.
		/// </summary>
		public byte[] GetSnapshot()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, this);
				return stream.ToArray();  
			}
		}

		public void RestoreSnapshot(byte[] snapshot)
		{
			using (MemoryStream stream = new MemoryStream(snapshot))
			{

				BinaryFormatter formatter = new BinaryFormatter();
				// A payload that does not deserialize to a storage gives null here, and Merge then
				// fails on storage.Data.
				poDataObjectsStorage storage = formatter.Deserialize(stream) as poDataObjectsStorage;
				Merge(storage, true);
			}
		}

		public void Merge(poDataObjectsStorage storage, bool clear)
		{
			Merge(storage.Data, clear);

			// Without clear, keys present on both sides take the incoming value and all other keys
			// are kept.
			if (clear)
				ExtendedProperties.Clear();
			foreach (var item in storage.ExtendedProperties)
				ExtendedProperties[item.Key] = item.Value; //overwrites existing key
			UseSecondaryCache = storage.UseSecondaryCache;
			OwnerCollection.Logic.ExecuteDirtyChanged();
		}

		public void Merge(DataSet data, bool clear)
		{
			OwnerCollection.Logic.DisableCollectionChangeEvents();
			OwnerCollection.Logic.DisablePropertyChangeEvents();

			OwnerCollection.Logic.ExecuteBeforeMerge(data, clear);

			MergeDepth++;

			bool constraintsEnabled = false;
			try
			{
				if (clear)
				{
					OwnerCollection.Clear();
					Data.Clear();
				}

				// Both flags have to be true for constraints to come back on: if either the owner
				// logic or the incoming DataSet has them off, they stay disabled after the merge.
				constraintsEnabled = OwnerCollection.Logic.EnforceConstraints && data.EnforceConstraints;
				OwnerCollection.Logic.DisableConstraints();

				Data.Merge(data);
				
				if (constraintsEnabled)
					OwnerCollection.Logic.EnableConstraints();

				OwnerCollection.LoadAfterMerge();

				OwnerCollection.Logic.ExecuteSchemaChanged();

			}
			finally
			{
				MergeDepth--;

				OwnerCollection.Logic.EnableCollectionChangeEvents();
				OwnerCollection.Logic.EnablePropertyChangeEvents();
			}

			// Views refresh only after events are enabled again, and not at all if the merge
			// threw.
			OwnerCollection.RefreshViewsAfterMerge();
			
		}

		public DataSet Data
		{
			get { return _data; }
			internal set { _data = value; }
		}

		public T CreateCollection<T>(IpoAppContext AppContext) where T : poDataObjectsCollection
		{
			return poDataObjectsFactory.Create<T>(AppContext, this);
		}

		public poDataObjectsCollection CreateCollection(IpoAppContext AppContext)
		{
			return poDataObjectsFactory.Create(AppContext, CollectionType, this);
		}

		public poDataObjectsCollection CreateEmptyCollection(IpoAppContext AppContext)
		{
			// Gives a collection of the same type that is not bound to this storage.
			return (poDataObjectsCollection)poDataObjectsFactory.Create(AppContext, CollectionType, (poDataObjectsStorage)null);
		}

		public Type CollectionType
		{
			get { return _collectionType; }
			set { _collectionType = value; }
		}

		internal bool UseSecondaryCache
		{
			get { return _useSecondaryCache; }
			set { _useSecondaryCache = value; }
		}

		public Dictionary<string, object> ExtendedProperties
		{
			get { return _extendedProperties; }
			set { _extendedProperties = value; }
		}
	}

}
