using System;
using System.Runtime.CompilerServices;

namespace WIA
{
    public sealed partial class ScannerHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Sets a value to a specific <see cref="T:WIA.Properties" /> by its id.
        /// </summary>
        /// <param name="properties">The <see cref="T:WIA.Properties" /> to set the value to.</param>
        /// <param name="id">The id of the property.</param>
        /// <param name="value">The value to set.</param>
        /// <exception cref="T:System.Exception">The device has no property with this id.</exception>
        private void SetDevicePropertyValue(WIA.Properties properties, int id, object value)
        {
            WIA.Property propertyById = this.GetPropertyById(properties, id);
            if (propertyById == null)
            {
                throw new Exception(string.Format("Η συσκευή δεν υποστηρίζει την ιδιότητα {0}!", id));
            }
            propertyById.Value = value;
        }
    }
}
