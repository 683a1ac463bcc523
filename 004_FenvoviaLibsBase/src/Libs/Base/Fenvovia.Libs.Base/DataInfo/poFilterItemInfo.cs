using System;
using Fenvovia.Libs.Base.DataInfos;

namespace Fenvovia.Libs.Base.DataInfos
{
  /// <summary>
  /// Informacion que permite la configuracion del filtro a ser usado en un (<see cref="poBrosableFiltersViewer"/>)
  /// Esta informacion es usada para la contruccion de (<see cref="poFilter"/>) que sera usado para filtrar datos de un Browser de informacion
  /// </summary>
  [Serializable]
  public class poFilterItemInfo
  {
    /// <summary>
    /// Nombre interno del item del filrto. Este nombre es el utilizado como campo para aplicar el filtro especifico.
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Titulo del filtro. Este titulo se vera en la ventana del filtro.
    /// </summary>
    public string Caption { get; set; }
    /// <summary>
    /// Indica si es necesario ingresar algun valor para que la ventana del filtro pueda ser aceptada.
    /// </summary>
    public bool Required { get; set; }
    /// <summary>
    /// Indica que solo se podra ingresar la condicion "Igual a" en este filtro
    /// </summary>
    public bool Single { get; set; }
    /// <summary>
    /// Establece un valor por defecto para este filtro.
    /// </summary>
    public object DefaultValue { get; set; }
    /// <summary>
    /// Establece el tipo de dato que se esperar en este filtro.
    /// </summary>
    public poListViewFieldType Type { get; set; }
    /// <summary>
    /// En caso de que este filtro se trate de una lista desplegable, establece la informacion de la lista desplegable (<see cref="poDropDownListViewInfo"/>)
    /// </summary>
    public poDropDownListViewInfo DropDownListViewInfo { get; set; }
    /// <summary>
    /// Constructor de la clase (<see cref="poFilterItemInfo"/>), por defecto establece un (Single = false) y un (Required = false)
    /// </summary>
    public poFilterItemInfo()
    {
      Single = false;
      Required = false;
    }
  }

}
