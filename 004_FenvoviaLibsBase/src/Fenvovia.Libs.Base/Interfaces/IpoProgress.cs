/*
 * Progress sink that takes a position and a maximum as long values, for example 250 of 1000.
 */
namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoProgress
    {
        void SetPos(long pos, long max);
    }
}
