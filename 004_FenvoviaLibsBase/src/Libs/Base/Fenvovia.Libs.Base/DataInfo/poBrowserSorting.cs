using System;
using Fenvovia.Libs.Base.DataInfos;

namespace Fenvovia.Libs.Base.DataInfos
{
  /// <summary>
  /// Reune los datos de ordenamiento activo en un Browser de información
  /// </summary>
  [Serializable]
  public class poBrowserSorting
  {
    /// <summary>
    /// El campo por el cual se esta ordenando
    /// </summary>
    public string Field { get; set; }
    /// <summary>
    /// El numero de orden en que corresponde a este campo si es usado mutiples ordenanmientos.
    /// </summary>
    public int Order { get; set; }
    /// <summary>
    /// La direccion de orden del campo (<see cref="SortDirection"/>)
    /// </summary>
    public SortDirection Direction { get; set; }
    /// <summary>
    /// Constructor de la clase (<see cref="poBrowserSorting"/>)
    /// </summary>
    public poBrowserSorting()
    {
    }
  }
}
