/*
 * Walks an object graph once per hash code. Each new object is recorded, asked to enumerate itself
 * if it implements IpoEnumerate, then reported through the EnumerateObject event and the
 * AfterEnumerateObject hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poEnumerationManager
    {
        /// <summary>
        /// Hash codes of objects already visited. Two distinct objects with equal hash codes count
        /// as the same, so the second is skipped unless force is set.
        /// </summary>
        private List<int> classHashs;
        private IpoAppContext fAppContext;

        public poEnumerationManager(IpoAppContext appContext)
        {
            classHashs = new List<int>();
            AppContext = appContext;
        }

        public IpoAppContext AppContext
        {
            get => fAppContext;
            set => fAppContext = value;
        }

        public void Enumerate(object graph)
        {
            Enumerate(graph, false);
        }

        public void Enumerate(object graph, bool force)
        {
            if ((force) || (!classHashs.Contains(graph.GetHashCode())))
            {
                // Recorded before IpoEnumerate runs, so a child that points back to this object
                // stops here instead of recursing without end.
                classHashs.Add(graph.GetHashCode());

                IpoEnumerate ipoEnumerate = graph as IpoEnumerate;
                if (ipoEnumerate != null)
                {
                    ipoEnumerate.Enumerate(this);
                }

                if (EnumerateObject != null)
                {
                    EnumerateObject(graph);
                }

                AfterEnumerateObject(graph);
            }
        }

        protected virtual void AfterEnumerateObject(object graph)
        {
        }

        public event Action<object> EnumerateObject;
    }
}
