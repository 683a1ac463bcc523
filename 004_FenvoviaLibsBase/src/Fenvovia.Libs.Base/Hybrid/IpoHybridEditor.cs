/*
 * Declares one operation that posts script data. Callers that leave out appendMainArea get true.
 */
namespace Fenvovia.Libs.Base.Hybrid
{
    public interface IpoHybridEditor
    {
        void PostScriptData(bool appendMainArea = true);
    }
}
