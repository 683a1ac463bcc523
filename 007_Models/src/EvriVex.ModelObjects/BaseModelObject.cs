using System;

namespace EvriVex.ModelObjects
{
    /// <summary>
    /// Base of the EvriVex model objects (rows of the application server's tables, read from JSON).
    /// </summary>
    public class BaseModelObject
    {
        public BaseModelObject()
        {
        }
    }
}
