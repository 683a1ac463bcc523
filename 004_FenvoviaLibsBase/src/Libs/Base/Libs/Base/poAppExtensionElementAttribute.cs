/*
 * Tags an assembly, at most once, with a flag string fixed at construction; the private setter
 * keeps Flag read-only for any code that reads the attribute.
 */
using System;

namespace Fenvovia.Libs.Base
{
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public class poAppExtensionElementAttribute : Attribute
    {
        private string flag;

        public poAppExtensionElementAttribute(string flag)
        {
            Flag = flag;
        }

        public string Flag
        {
            get
            {
                return this.flag;
            }
            private set
            {
                this.flag = value;
            }
        }
    }
}
