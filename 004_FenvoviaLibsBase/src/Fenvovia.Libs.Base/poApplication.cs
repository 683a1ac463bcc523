namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// Settings of the running application that the framework hands on.
    /// </summary>
    public static class poApplication
    {
        /// <summary>
        /// Folder of the JIT profile (System.Runtime.ProfileOptimization) set by the host program; null when it uses none.
        /// </summary>
        public static string ProfileOptimizationDir { get; set; }
    }
}
