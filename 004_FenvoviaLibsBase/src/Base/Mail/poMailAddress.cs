/*
 * Pairs a display name with an email address and formats them as one caption string.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poMailAddress
    {
        public string Name { get; set; }
        public string Email { get; set; }

        public poMailAddress()
        {
        }

        public poMailAddress(string email, string name)
        {
            this.Email = email;
            this.Name = name;
        }

        /// <summary>
        /// Uses the "Name &lt;Email&gt;" form only when both parts are non-empty; otherwise it
        /// concatenates them, so ("Sales", null) gives "Sales" and two nulls give an empty string.
        /// </summary>
        public string GetCaption()
        {
            string result = string.Empty;

            if (!string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Email))
            {
                result = this.Name + " <" + this.Email + ">";
            }
            else
            {
                result = this.Name + this.Email;
            }

            return result;
        }
    }
}
