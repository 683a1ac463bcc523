/*
 * Plain data holder pairing string identifiers and a description with an integer active flag.
 */
using System.Web;

namespace EvriVex.ModelObjects
{
    public class UserProfile
    {
        public string acID { get; set; }
        public string acUserID { get; set; }
        public string acDescription { get; set; }
        public int acActive { get; set; }
    }
}
