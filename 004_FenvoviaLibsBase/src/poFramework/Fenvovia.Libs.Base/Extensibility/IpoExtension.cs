/*
 * Declares an empty public class that has no members or behavior.
 */
namespace Fenvovia.Libs.Base.Extensibility
{
    public class IpoExtension
    {
    }
}
