using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.DataInfos;
namespace Fenvovia.Libs.Base.DataInfos
{
  /// <summary>
  /// Establece los parametros de filtro, rango de registros y ordenamientos en la lectrua de datos de un Browser de información
  /// </summary>
  [Serializable]
  public class poBrowserParameters
  {
    /// <summary>
    /// Filtros activos en el Browser de informacion
    /// </summary>
    public poBrowserFilters Filters { get; set; }

    /// <summary>
    /// Ordenamientos en el Browser de informacion
    /// </summary>
    public List<poBrowserSorting> Sorts { get; set; }

    /// <summary>
    /// Constructor de la clase (<see cref="poBrowserParameters"/>)
    /// </summary>
    public poBrowserParameters()
    {
    }

  }
}
