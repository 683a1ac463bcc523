/*
 * Plain data holder for a role name and its from and to dates.
 */
using System;
using System.Linq;
using System.Web;

namespace EvriVex.ModelObjects
{
    public class UserRoles
    {
        public String role { get; set; }
        public DateTime from { get; set; }
        public DateTime to { get; set; }
    }
}
