/*
 * Class attribute, repeatable and inherited by subclasses, that pairs an object type with the
 * controller type it needs.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Gibt an, welcher SecurityObjectController für ein Object benötigt wird
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited=true, AllowMultiple=true)]
    public sealed class poSecurityObjectControllerAttribute: Attribute 
    {
        /// <summary>
        /// Neither argument is checked; both types are stored exactly as given.
        /// </summary>
        public poSecurityObjectControllerAttribute(Type t, Type controllerType)
        {
            this.ObjectType = t;
            this.ControllerType = controllerType;
        }

        public Type ObjectType { get; private set; }
        public Type ControllerType { get; private set; }
    }
}
