namespace Fenvovia.Libs.Base.DataObjects
{
	public partial class poDataObjectsCollection<T>
	{
		public poDataObjectsCollection()
			: base(typeof(T))
		{
		}

		/// <summary>
		/// Creates a new (detached) data object of this collection
		/// </summary>
		internal poDataObject NewInternal()
		{
			return InternalNewDataObject();
		}

		/// <summary>
		/// Adds a data object to this collection
		/// </summary>
		internal void AddInternal(T dataObject)
		{
			InternalAdd(dataObject);
		}

		/// <summary>
		/// Adds the new data object a view has ended editing
		/// </summary>
		internal void EndNew(poDataObject dataObject)
		{
			InternalAdd(dataObject);
		}
	}
}
