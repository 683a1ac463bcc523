/*
 * Holds one message that a client hands to the message broker for another client: routing values
 * (subnet, target kind, target, and an audience of client kinds), a key with an untyped payload,
 * and application, logic and method strings with a dictionary of named arguments. Every property
 * is a plain get and set over its private field with no checks, so any combination, nulls
 * included, can be stored. Only the constructor sets values itself: an empty audience list, the
 * MessageBroker kind and an Undefined target kind. Every other member starts null.
 */
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Hub
{
    /// <summary>
    /// Defines a message that should be passed from one client to another using the message broker
    /// </summary>
    public class poHubMessage
    {
        /// <summary>
        /// Registration reached through Owner; nothing in this class assigns it, so it stays null
        /// until a caller sets it.
        /// </summary>
        private poHubRegistration owner;

        private string subnetID;

        /// <summary>
        /// Starts as Undefined from the constructor; nothing here ties it to the target string, so
        /// the two can disagree.
        /// </summary>
        private poHubTargetEnum targetKind;

        private string target;

        private poHubMessageKind kind;

        /// <summary>
        /// Client kinds the message is addressed to; created empty in the constructor so callers
        /// can add to it without a null check.
        /// </summary>
        private List<poHubClientKindEnum> audience;

        private string messageKey;

        /// <summary>
        /// Payload of any type; the class neither inspects it nor copies it, it only keeps the
        /// reference it was given.
        /// </summary>
        private object messageData;

        private string application;

        private string logic;

        private string method;

        /// <summary>
        /// Unlike the audience list, this is not created in the constructor, so Args is null until
        /// a dictionary is assigned, and adding to it before then throws a NullReferenceException.
        /// </summary>
        private Dictionary<string, object> args;

        public poHubRegistration Owner
        {
            // NoInlining keeps the JIT from inlining this accessor, so each read or write is a
            // real call; every accessor in this class carries the same attribute.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return owner;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                owner = value;
            }
        }

        public poHubMessage()
        {
            Audience = new List<poHubClientKindEnum>();
            // A message built without setting Kind reads as MessageBroker until a caller changes
            // it.
            Kind = poHubMessageKind.MessageBroker;
            TargetKind = poHubTargetEnum.Undefined;
        }

        public string SubnetID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return subnetID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                subnetID = value;
            }
        }

        public poHubTargetEnum TargetKind
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return targetKind;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                targetKind = value;
            }
        }

        public string Target
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return target;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                target = value;
            }
        }

        public poHubMessageKind Kind
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return kind;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                kind = value;
            }
        }

        /// <summary>
        /// The setter stores the given list itself, so later changes the caller makes to that list
        /// show up here, and assigning null undoes the constructor's empty list.
        /// </summary>
        public List<poHubClientKindEnum> Audience
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return audience;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                audience = value;
            }
        }

        public string MessageKey
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return messageKey;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                messageKey = value;
            }
        }

        public object MessageData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return messageData;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                messageData = value;
            }
        }

        public string Application
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return application;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                application = value;
            }
        }

        public string Logic
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return logic;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                logic = value;
            }
        }

        public string Method
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return method;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                method = value;
            }
        }

        /// <summary>
        /// As with Audience, assignment shares the caller's dictionary rather than copying it.
        /// </summary>
        public Dictionary<string, object> Args
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return args;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                args = value;
            }
        }
    }
}
