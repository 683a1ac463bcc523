using System;

namespace Fenvovia.Libs.Base.Attributes
{
    /// <summary>
    /// Applications that name their own service domain
    /// </summary>
    public enum poAppName
    {
        EvriVex
    }

    /// <summary>
    /// Names the class that serves a service interface or class in a domain (read by poObjectServices)
    /// </summary>
    public abstract class poServiceObjectAttribute : Attribute
    {
        protected poServiceObjectAttribute(string domain)
        {
            Domain = domain;
        }

        protected poServiceObjectAttribute(string domain, Type implementation)
            : this(domain, implementation.Assembly.GetName().Name, implementation.FullName)
        {
        }

        protected poServiceObjectAttribute(string domain, string assemblyName, string className)
        {
            Domain = domain;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string Domain { get; private set; }
        public string AssemblyName { get; private set; }
        public string ClassName { get; private set; }
        public string MethodName { get; set; }
    }

    /// <summary>
    /// Service object used when the application context is a client
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poServiceObjectClientAttribute : poServiceObjectAttribute
    {
        public poServiceObjectClientAttribute(string domain) : base(domain) { }
        public poServiceObjectClientAttribute(string domain, Type implementation) : base(domain, implementation) { }
        public poServiceObjectClientAttribute(string domain, string assemblyName, string className) : base(domain, assemblyName, className) { }
        public poServiceObjectClientAttribute(poAppName clientApp, Type facilityType) : base(clientApp.ToString(), facilityType) { }
    }

    /// <summary>
    /// Service object used when the application context is the server
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poServiceObjectServerAttribute : poServiceObjectAttribute
    {
        public poServiceObjectServerAttribute(string domain) : base(domain) { }
        public poServiceObjectServerAttribute(string domain, Type implementation) : base(domain, implementation) { }
        public poServiceObjectServerAttribute(string domain, string assemblyName, string className) : base(domain, assemblyName, className) { }
    }
}
