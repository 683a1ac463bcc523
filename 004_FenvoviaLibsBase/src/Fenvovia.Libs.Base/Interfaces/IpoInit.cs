/*
 * Contract for objects that expose a parameterless Init step.
 */
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoInit
    {
        void Init();
    }
}
