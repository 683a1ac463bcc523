/*
 * Serializable edit-view description: a help ID and lists of field settings grouped under string
 * keys, starting empty.
 */
using System;
using System.Collections.Generic;
namespace Fenvovia.Libs.Base.DataInfos
{
  [Serializable]
  public class poEditViewInfo
  {

    public string HelpID { get; set; }

    public Dictionary<string, List<poEditViewInfoField>> Fields { get; set; }

    public poEditViewInfo()
    {
      Fields = new Dictionary<string, List<poEditViewInfoField>>();
    }

  }
}
