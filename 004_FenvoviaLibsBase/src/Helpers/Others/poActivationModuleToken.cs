/*
 * Holds one token string with its expiration date; ToString returns only the token, without the
 * date.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers.Others
{
    [Serializable]
    public class poActivationModuleToken
    {
        public string   Token { get; set; }
        public DateTime ExpirationDate { get; set; }

        public override string ToString()
        {
            return this.Token;
        }
    }
}
