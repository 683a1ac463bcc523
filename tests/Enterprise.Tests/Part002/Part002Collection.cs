using Xunit;

namespace Enterprise.Tests.Part002
{
    /// <summary>
    /// The program keeps its state in statics (AppHelper.Application, the EvriVex AppContext): its tests run in this
    /// collection, one at a time and not beside other tests
    /// </summary>
    [CollectionDefinition("Part002", DisableParallelization = true)]
    public class Part002Collection
    {
    }
}
