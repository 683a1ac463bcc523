/*
 * Pairs a resource string with an operation string as plain data.
 */
using System.Web;
 
namespace EvriVex.ModelObjects
{
    public class UserPermissions
    {
        public string resource { get; set; }

        public string operation { get; set; }
    }
}
