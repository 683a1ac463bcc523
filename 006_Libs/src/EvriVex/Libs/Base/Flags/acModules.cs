namespace EvriVex.Libs.Base.Flags
{
    /// <summary>
    /// Functional modules of the application (the facilities list them all; the repo names none)
    /// </summary>
    public enum acModules
    {
    }

    /// <summary>
    /// Requirements of the functional modules (the repo names none)
    /// </summary>
    public enum acModuleRequirements
    {
    }
}
