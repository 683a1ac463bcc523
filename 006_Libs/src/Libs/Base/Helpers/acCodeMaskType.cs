/*
 * Describes named, captioned entries tied to an acCodeMasksBase host, where each concrete subclass
 * reports its kind through the Kind override, either constant or function.
 */
using System;

using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;

namespace EvriVex.Libs.Base.Helpers
{
  /// <summary>
  /// Base for mask entries; host, caption and name are set once at construction and are read-only
  /// from outside afterwards.
  /// </summary>
  public abstract class acCodeMaskType
  {
    internal protected abstract acCodeMaskTypeKind Kind { get; }
    public acCodeMasksBase Host { get; private set; }
    public string Name { get; private set; }
    public string Caption { get; private set; }
    public acCodeMaskType(acCodeMasksBase host, string caption, string name)
    {
      Host = host;
      Caption = caption;
      Name = name;
    }
  }

  public class acCodeMaskTypeConst : acCodeMaskType
  {
    public acCodeMaskTypeConst(acCodeMasksBase host, string caption, string name, string value)
      : base(host, caption, name)
    {
    }

    internal protected override acCodeMaskTypeKind Kind
    {
      get { return acCodeMaskTypeKind.Const; }
    }
  }

  /// <summary>
  /// Entry whose Kind is Func, built from host, caption and name alone.
  /// </summary>
  public class acCodeMaskTypeFunc : acCodeMaskType
  {
    public acCodeMaskTypeFunc(acCodeMasksBase host, string caption, string name)
      : base(host, caption, name)
    { }

    internal protected override acCodeMaskTypeKind Kind
    {
      get { return acCodeMaskTypeKind.Func; }
    }
  }
}
