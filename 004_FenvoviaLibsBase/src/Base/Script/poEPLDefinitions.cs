/*
 * Enumerations for script form type, formula versus script, constant content type and script
 * language.
 */
namespace Fenvovia.Libs.Base.Script
{
    public enum poScriptFormType
    {
        InputParameters,
        ResultsGrid
    }

    public enum poScriptType
    {
        Formula,
        Script
    }

    public enum poScriptConstantType
    {
        Text,
        Sql
    }

    public enum poScriptKind
    {
        /// <summary>
        /// JScript is the only member and is pinned to 0.
        /// </summary>
        JScript = 0,
    }

}
