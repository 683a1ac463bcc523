using System;

namespace Fenvovia.Libs.Base.Script.EntityOperations
{
    /// <summary>
    /// Extension parameters of an entity operation, sent with scEntityOperations calls to the EntityOperationsLogic
    /// </summary>
    [Serializable]
    public class poEntityOperationParams
    {
    }

    /// <summary>
    /// A condition for getting entities (scEntityOperations.GetEntity)
    /// </summary>
    [Serializable]
    public class poEntityOperationGetParams
    {
    }

    /// <summary>
    /// Result of posting an entity (scEntityOperations.PostEntity)
    /// </summary>
    [Serializable]
    public class poEntityOperationResult
    {
    }
}
