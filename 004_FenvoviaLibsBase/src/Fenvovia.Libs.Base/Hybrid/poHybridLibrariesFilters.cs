using System;

namespace Fenvovia.Libs.Base.Hybrid
{
    /// <summary>
    /// Library filter of a hybrid client pages filter (poHybridClientPagesFilters.LibraryFilters)
    /// </summary>
    [Serializable]
    public class poHybridLibrariesFilters
    {
    }
}
