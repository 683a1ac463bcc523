/*
 * IMapper turns a DataTable into a sequence, or one DataRow into one TTarget. The delegate passes
 * a property name together with its poDataObject.
 */
using Fenvovia.Libs.Base.DataObjects;
using System.Collections.Generic;
using System.Data;

namespace EvriVex.Libs.Base.Helpers
{
    public interface IMapper<TTarget> where TTarget : new()
    {
        IEnumerable<TTarget> Map(DataTable dt);
        TTarget Map(DataRow dr);
    }

    public delegate void OnUpdateValue(string propertyName, poDataObject dataObject);
}
