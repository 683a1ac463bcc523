/*
 * Carries the state of a chat connection as one serializable object: when it was last alive, flags
 * for manual or failed connection and duplex mode, a retry count and the list of chat users.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Communications
{
    /// <summary>
    /// With Serializable, the private backing fields form the serialized state, so renaming or
    /// retyping them changes what older serialized data maps to.
    /// </summary>
    [Serializable]
    public class poChatComResponse
    {
        /// <summary>
        /// Stays null until a value is assigned.
        /// </summary>
        DateTime? _AliveDate;
        /// <summary>
        /// NoInlining on each accessor keeps the JIT from inlining it, so every read or write is a
        /// real method call.
        /// </summary>
        public DateTime? AliveDate { [MethodImpl(MethodImplOptions.NoInlining)]get { return _AliveDate; } [MethodImpl(MethodImplOptions.NoInlining)]set { _AliveDate = value; } }
        bool _MultipleChatConnectionFailed; public bool MultipleChatConnectionFailed { [MethodImpl(MethodImplOptions.NoInlining)]get { return _MultipleChatConnectionFailed; } [MethodImpl(MethodImplOptions.NoInlining)]set { _MultipleChatConnectionFailed = value; } }
        bool _ManualDisconnected; public bool ManualDisconnected { [MethodImpl(MethodImplOptions.NoInlining)]get { return _ManualDisconnected; } [MethodImpl(MethodImplOptions.NoInlining)]set { _ManualDisconnected = value; } }
        bool _ManualConnected; public bool ManualConnected { [MethodImpl(MethodImplOptions.NoInlining)]get { return _ManualConnected; } [MethodImpl(MethodImplOptions.NoInlining)]set { _ManualConnected = value; } }
        bool _ConnectionFailure; public bool ConnectionFailure { [MethodImpl(MethodImplOptions.NoInlining)]get { return _ConnectionFailure; } [MethodImpl(MethodImplOptions.NoInlining)]set { _ConnectionFailure = value; } }
        bool _IsDuplex; public bool IsDuplex { [MethodImpl(MethodImplOptions.NoInlining)]get { return _IsDuplex; } [MethodImpl(MethodImplOptions.NoInlining)]set { _IsDuplex = value; } }
        /// <summary>
        /// Starts at zero; nothing in this class increments it.
        /// </summary>
        int _FailedRetries; public int FailedRetries { [MethodImpl(MethodImplOptions.NoInlining)]get { return _FailedRetries; } [MethodImpl(MethodImplOptions.NoInlining)]set { _FailedRetries = value; } }
        List<poChatUser> _ChatUsers; public List<poChatUser> ChatUsers { [MethodImpl(MethodImplOptions.NoInlining)]get { return _ChatUsers; } [MethodImpl(MethodImplOptions.NoInlining)]set { _ChatUsers = value; } }

        /// <summary>
        /// Creates an empty list so a new instance never starts with null ChatUsers, though the
        /// setter can still assign null later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poChatComResponse() { ChatUsers = new List<poChatUser>(); }
    }
}
