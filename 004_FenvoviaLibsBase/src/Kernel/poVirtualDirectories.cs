/*
 * A serializable pair of strings mapping Path to PhysicalPath, with no behaviour beyond its
 * settable properties.
 */
using System;
namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Virtual Dirs
    /// </summary>
    [Serializable()]
    public class poVirtualDirectories
    {
        public string Path { get; set; }
        public string PhysicalPath { get; set; }
        /// <summary>
        /// Construct
        /// </summary>
        public poVirtualDirectories()
        {
        }
    }
}
