namespace dds2eYY6XeLotWE327
{
    /// <summary>
    /// Texts of the base library (the names are the ones its callers use)
    /// </summary>
    internal static class rFYNeNNy4CmJctMO3o
    {
        // script file providers
        internal static string HHQyzd16fl() { return "The file is not open."; }
        internal static string NcD0EFVOaD() { return "The Excel table {0} was not found."; }
        internal static string uGL0e9rUFY() { return "The column {0} was not found."; }
        internal static string fCTE9nh5r9() { return "The node {0} was not found."; }

        // custom report items
        internal static string Sfr0r7ljW5() { return "{0} is required."; }
        internal static string ukUy23kh9D() { return "Name"; }
        internal static string bH6yMhItmA() { return "Caption"; }
        internal static string JgKydWIm4h() { return "The name may contain only letters, digits and underscores."; }
        internal static string Te8yVwee4O() { return "The report column of the filter is required."; }
        internal static string dA0yqRLso5() { return "The report column of the key is required."; }
        internal static string OAiyGM02Iu() { return "Key column"; }
        internal static string O8ty7T7bs6() { return "Form action"; }
        internal static string CTAEK6Qluq() { return "The columns of the lookup could not be read."; }

        // schema actions
        internal static string L6jEdDJCG6() { return "The action is not enabled."; }
        internal static string kMhErEumN3() { return "Only an administrator may run this action."; }
        internal static string ULse9w6lmQ() { return "You have no rights to run this action."; }
    }
}
