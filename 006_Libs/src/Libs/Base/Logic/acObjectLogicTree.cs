/*
 * Tree logic for a data collection type, adding no members to acObjectLogicArray.
 */
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.SqlOM;

namespace EvriVex.Libs.Base.Logic
{
  public class acObjectLogicTree<T> : acObjectLogicArray<T>
    where T : poDataObjectsCollection
  {
  }
}
