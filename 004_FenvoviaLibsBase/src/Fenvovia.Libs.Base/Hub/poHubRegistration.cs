/*
 * Holds what is recorded about one hub connection: subnet key, connection ID, application, user,
 * machine, client kind and registration time. All of these are fixed by the constructor, because
 * their setters are private. Groups is the only member with a public setter and starts out as an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Hub
{
    public class poHubRegistration
    {
        public String SubnetKey { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public String ConnectionID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public String Application { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public String UserID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public String UserName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public String MachineName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public poHubClientKindEnum HubClientKind { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public DateTime RegisterDateTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public List<String> Groups { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poHubRegistration(String subnetKey, String application, String connectionID, String machineName, String userID, String userName, poHubClientKindEnum hubClientKind)
        {
            this.SubnetKey = subnetKey;
            this.ConnectionID = connectionID;
            this.Application = application;
            this.MachineName = machineName;
            this.UserID = userID;
            this.UserName = userName;
            this.HubClientKind = hubClientKind;
            // Taken in UTC at construction, so it records when this object was built, independent
            // of the local time zone.
            this.RegisterDateTime = DateTime.UtcNow;
            // Starting with an empty list lets callers add group names without a null check,
            // though the public setter can still replace the list, including with null.
            this.Groups = new List<string>();
        }
    }
}
