using EvriVex.Libs.Base.Logic;
using EvriVex.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.DataObjects;

namespace ZaldeMex.Libs.Base.Logic
{
  /// <summary>
  /// Represents the typed business logic (DbObject) for a non fixed master tree obhect e.g: A/P Tree
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class ecObjectLogicTree<T> : ecObjectLogicArray<T> where T : poDataObjectsCollection
  {
  } 
}
