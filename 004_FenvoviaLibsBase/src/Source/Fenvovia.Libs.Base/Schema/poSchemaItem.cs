/*
 * A serializable cache record for one schema entry: the attribute and class it comes from, the
 * assembly, the domain and name, a cacheable flag, and named arguments.
 */
using System;
using System.Collections.Generic;

using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Schema
{
[Serializable]
public class poSchemaItem : IpoCacheItem
{
  public String ID { get; set; }

  public String AttributeFullName { get; set; }

  public String ClassFullName { get; set; }

  public String AssemblyName { get; set; }

  public Boolean Cacheable { get; set; }

  public String Domain { get; set; }

  public String Name { get; set; }

  public String CreateInstance { get; set; }

  public Dictionary<String, Object> NamedArgs { get; set; }
}
}
