/*
 * Wraps one object, which must be a string-keyed dictionary, in a single-element list; any other
 * type fails the cast.
 */
using System.Collections.Generic;

namespace ZaldeMex.Libs.Base.ImportCommon
{
    public static class JsonTransformsExtension
    {
        private static List<Dictionary<string, object>> ToDictionaryList(this object item)
        {
            return new List<Dictionary<string, object>>() { (Dictionary<string, object>)item };
        }
    }
}
