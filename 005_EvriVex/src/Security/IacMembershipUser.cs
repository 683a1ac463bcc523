/*
 * Read-only view of a signed-in user: the user's own details, the active account's details,
 * permissions and roles, status flags, auth creation and expiry times, and username. Only getters
 * are declared, so the implementing class controls every change of state.
 */
using System;
using System.Collections.Generic;
using EvriVex.ModelObjects;

namespace EvriVex.Security
{
    public interface IacMembershipUser
    {
        UserDetails ActiveAccountDetails { get; }
        List<UserPermissions> ActivePermissions { get; }
        List<UserRoles> ActiveRoles { get; }
        UserDetails Details { get; }

        //returned by the app server
        Boolean IsGuest { get; }
        Boolean IsVerified { get; }
        Boolean IsConfirmed { get; }
        Boolean IsAdmin { get; }
        Boolean IsGod { get; }

        //calclulated by the membership class
        Boolean IsLoggedIn { get; }

        DateTime AuthCreated { get; }
        DateTime AuthExpires { get; }

        String Username { get; }

        Boolean IsStale { get; }
    }
}
