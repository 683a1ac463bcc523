// Stand-in for System.Deployment (ClickOnce deployment), whose Mono build is an empty assembly: the exception
// that CustomApplicationContext's version getters catch, so that they load on Mono. Nothing here throws it,
// as nothing is deployed through ClickOnce.
namespace System.Deployment.Application
{
    public class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message) : base(message)
        {
        }
    }
}
