/*
 * Stores filter properties in a Hashtable keyed by name, passing the bag's owner to each property
 * it creates. Two paths add entries: AddProperty, and a read through the indexer.
 */
using System;
using System.Collections;
using System.Dynamic;
using System.Linq;
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Filters
{
    public class poFilterPropertyBag
    {
        private Hashtable mProps;
        private object mOwner;

        public poFilterPropertyBag(object owner) : base()
        {
            mProps = new Hashtable();
            mOwner = owner;
        }

        public object Owner
        {
            get
            {
                return mOwner;
            }
        }

        /// <summary>
        /// Unlike AddProperty, a read of a missing name creates a property with kind None and no
        /// tag and stores it, so looking up a name also registers it.
        /// </summary>
        public poFilterProperty this[ string Name]
        {
            get
            {
                poFilterProperty ret;

                if (mProps.Contains(Name))
                {
                    ret = (poFilterProperty)mProps[Name];

                }
                else
                {
                    ret = new poFilterProperty(Name, this.Owner, null, poFilterKind.None);
                    mProps.Add(Name, ret);
                }

                return ret;
            }

        }


        protected  internal Hashtable Properties
        {
            get { return mProps; }
        }

        public void AddProperty(string name, object value = null,object tag = null, poFilterKind kind = poFilterKind.None)
        {

            // An existing name keeps its property, so the value, tag and kind passed here are
            // discarded for it.
            if (!mProps.Contains(name))
            {
                poFilterProperty prop = new poFilterProperty(name, this.Owner, tag, kind);
                prop.Value = value;
                mProps.Add(name, prop);
            }

        }

    }
}
