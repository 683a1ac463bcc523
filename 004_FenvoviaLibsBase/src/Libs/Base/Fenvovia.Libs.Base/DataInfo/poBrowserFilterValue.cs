using System;
using Fenvovia.Libs.Base.DataInfos;

namespace Fenvovia.Libs.Base.DataInfos
{
  /// <summary>
  /// Establece un filtro a usar en un Browser de datos o busqueda
  /// </summary>
  [Serializable]
  public class poBrowserFilterValue
  {
    /// <summary>
    /// El operador de condicion del filtro
    /// </summary>
    public poFilterOperator Operator { get; set; }
    /// <summary>
    /// El valor usado para filtrar a comparar con el valor del campo
    /// </summary>
    public object Value { get; set; }
    /// <summary>
    /// Constructor de la clase (<see cref="poBrowserFilterValue"/>)
    /// </summary>
    public poBrowserFilterValue()
    {
      Operator = poFilterOperator.Equal;
    }
    /// <summary>
    /// Constructor de la clase (<see cref="poBrowserFilterValue"/>) con solo el Valor para el filtro
    /// </summary>
    /// <param name="value"></param>
    public poBrowserFilterValue(object value)
    {
      Operator = poFilterOperator.Equal;
      Value = value;
    }
    /// <summary>
    /// Constructor de la clase (<see cref="poBrowserFilterValue"/>) con el operador de filtro y el valor del filtro
    /// </summary>
    /// <param name="oper">Operador de filtro</param>
    /// <param name="value">Valor usado para le filtro</param>
    public poBrowserFilterValue(poFilterOperator oper ,object value)
    {
      Operator = oper;
      Value = value;
    }
  }
}
