/*
 * Declares a marker attribute for presenter classes and two serializable cache records. One
 * records a presenter class by full name, assembly and unique name; the other records a
 * data-object collection class and its object class. EditorBrowsable(Never) hides all three from
 * editor completion lists.
 */
using System;

using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Schema
{
[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class poPresenterAttribute : Attribute
{
}


[Serializable]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public class poSchemaPresenter : IpoCacheItem
{
  public string ClassFullName;
  public string ClassName;
  public string AssemblyName;
  public string ClassUniqueName;
}

[Serializable]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public class poSchemaDataObjectCollection : IpoCacheItem
{
  /// <summary>
  /// The Col properties describe the collection class and the Obj properties describe the object
  /// class paired with it.
  /// </summary>
  public string ColClassFullName { get; set; }
  public string ColAssemblyName { get; set; }
  public string ObjClassFullName { get; set; }
  public string ObjAssemblyName { get; set; }
  public string ColName { get; set; }
  public string ObjName { get; set; }
}
}
