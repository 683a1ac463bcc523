/*
 * Holds a user name, a cookie string, created and expired timestamps, and two integer flags named
 * administrator and guest, all as settable properties.
 */
using System;
using System.Web;

namespace EvriVex.ModelObjects
{
    public class AuthObject
    {
        public int administrator { get; set; }
        public int guest { get; set; }
        public DateTime created { get; set; }
        public DateTime expired { get; set; }
        public string username { get; set; }
        public string cookie { get; set; }
    }
}
