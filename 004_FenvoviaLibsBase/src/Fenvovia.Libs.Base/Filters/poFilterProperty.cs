using System;

namespace Fenvovia.Libs.Base.Filters
{
    /// <summary>
    /// A filter value of a poFilterData: its name, the kind of comparison and the filter item it belongs to (Tag)
    /// </summary>
    public class poFilterProperty
    {
        private object mValue;

        public poFilterProperty(string name, object owner, object tag, poFilterKind kind)
        {
            this.Name = name;
            this.Owner = owner;
            this.Tag = tag;
            this.Kind = kind;
        }

        public string Name { get; private set; }

        public object Owner { get; private set; }

        public object Tag { get; set; }

        public poFilterKind Kind { get; private set; }

        public object Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                poFilterData data = this.Owner as poFilterData;
                if (data != null)
                {
                    data.RaisePropertyChanged(this.Name);
                }
            }
        }
    }
}
