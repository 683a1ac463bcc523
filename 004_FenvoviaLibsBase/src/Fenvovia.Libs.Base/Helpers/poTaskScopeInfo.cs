using System;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Scope of the task flows (IpoTaskFlows.GetScopeInfo)
    /// </summary>
    [Serializable]
    public class poTaskScopeInfo
    {
    }

    /// <summary>
    /// Task values of a domain and sub-domain (IpoTaskFlows.GeTaskValueInfo)
    /// </summary>
    [Serializable]
    public class poTaskInfoHelper
    {
    }
}
