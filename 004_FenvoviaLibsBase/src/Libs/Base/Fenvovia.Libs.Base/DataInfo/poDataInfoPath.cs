using System;
using Fenvovia.Libs.Base.DataInfos;

namespace Fenvovia.Libs.Base.DataInfos
{
  /// <summary>
  /// Define la estructura de datos a travez de sus dependencias
  /// </summary>
  public class poDataInfoPath
  {
    /// <summary>
    /// El orden de la ruta de datos
    /// </summary>
    public short Order { get; set; }
    /// <summary>
    /// El nombre de la tabla para esta ruta de informacion
    /// </summary>
    public string TableName { get; set; }
    /// <summary>
    /// El tipo de informacion a ser usado para esta ruta de datos
    /// </summary>
    public Type InfoType { get; set; }
    /// <summary>
    /// El nombre de la tabla del padre de esta ruta de datos
    /// </summary>
    public string ParentTableName { get; set; }
    /// <summary>
    /// El campo que enlaza o aplica la relacion con este padre en esta ruta de datos
    /// </summary>
    public string ParentField { get; set; }
    /// <summary>
    /// El campo de esta ruta de datos que representa la relacion de este detalle con la tabla padre
    /// </summary>
    public string DetailField { get; set; }
    /// <summary>
    /// Constructor de la clase (<see cref="poDataInfoPath"/>)
    /// </summary>
    public poDataInfoPath() { }
  }
}
