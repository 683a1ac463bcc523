/*
 * Service registry: RegisterService adds an object, and GetService returns one for the type T.
 */
using System.Security.Cryptography;


namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoObjectServices 
    {
        T GetService<T>();

        void RegisterService(object obj);

    }
}
