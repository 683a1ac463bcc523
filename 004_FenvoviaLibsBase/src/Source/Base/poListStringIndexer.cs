/*
 * A List<T> that can also look up an item by a string key, read by reflection from a property of T
 * named in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poListStringIndexer<T> : List<T>
    {
        private string keyPropertyName;
        private PropertyInfo keyPropertyInfo;

        public poListStringIndexer(string keyPropertyName)
        {
            this.keyPropertyName = keyPropertyName;
            this.keyPropertyInfo = typeof(T).GetProperty(this.keyPropertyName);
        }

        public T this[string key]
        {
            get
            {
                // Scans the list in order and returns the first item whose key property's
                // ToString() text equals key, or default(T) if none matches.
                return this.FirstOrDefault(p => string.Compare(this.keyPropertyInfo.GetValue(p, null).ToString(), key) == 0);
            }
        }
    }
}
