using System.Collections.Generic;
using Fenvovia.Libs.Base.DataInfos;
namespace Fenvovia.Libs.Base.DataInfos
{
  /// <summary>
  /// Provee la lista de filtros usados en el Browser de informacion
  /// </summary>
  [System.Serializable]
  public class poBrowserFilters
  {
    /// <summary>
    /// Establece la fila de incio a ser mostrada en el Browser de datos
    /// </summary>
    public short? FromRow { get; set; }

    /// <summary>
    /// Establece la cantidad de filas maximas a mostrar en el Browser de datos
    /// </summary>
    public short? MaxRows { get; set; }

    /// <summary>
    /// Los flitros seleccionados para mostrar informacion
    /// </summary>
    public Dictionary<string, poBrowserFilterValue> Filters { get; set; }

    /// <summary>
    /// Constructor de la clase (<see cref="poBrowserFilters"/>)
    /// </summary>
    public poBrowserFilters()
    {
    }
  }
}
