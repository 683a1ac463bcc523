using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.DataObjects
{
    /// <summary>
    /// Item of a poDataObjectsCollectionView: the data object it shows.
    /// </summary>
    public class poDataObjectView<T> : IpoDataObjectLocator where T : poDataObject
    {
        private poDataObjectsCollectionView<T> mView;

        public poDataObjectView(poDataObjectsCollectionView<T> view, T dataObject)
        {
            mView = view;
            DataObject = dataObject;
        }

        public T DataObject { get; private set; }

        poDataObject IpoDataObjectLocator.DataObject
        {
            get
            {
                return DataObject;
            }
        }
    }
}
