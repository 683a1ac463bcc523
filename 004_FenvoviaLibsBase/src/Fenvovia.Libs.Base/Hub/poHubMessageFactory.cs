/*
 * Builds poHubMessage objects for the hub. Each static method checks its required inputs,
 * reporting any problem through a new poActionLogger and its Validate call, and then fills in the
 * message. There are four kinds: broker messages keyed by a string, broker messages aimed at a
 * group, CRUD broker messages restricted to three keys, and operation messages naming an
 * application, logic and method with arguments. Every message gets an Audience holding only Win,
 * and no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Hub
{
    public class poHubMessageFactory
    {
        /// <summary>
        /// Keys a broker message can carry in MessageKey; the three Crud keys further down are the
        /// only values CreateGroupBrokerCrudMessage accepts.
        /// </summary>
        public const String BrokerKey_Connected = "Fenvovia.HubServer.Connected";
        public const String BrokerKey_Disconnected = "Fenvovia.HubServer.Disconnected";
        public const String BrokerKey_Connections = "Fenvovia.HubServer.Connections";
        public const String BrokerKey_Reconnected = "Fenvovia.HubServer.Reconnected";

        public const String BrokerKey_Closed = "Fenvovia.HubServer.Closed";

        public const String BrokerKey_CrudInsert = "Fenvovia.HubServer.Crud.Insert";
        public const String BrokerKey_CrudUpdate = "Fenvovia.HubServer.Crud.Update";
        public const String BrokerKey_CrudDelete = "Fenvovia.HubServer.Crud.Delete";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static poHubMessage CreateBrokerMessage(String messageKey, Object messageData)
        {
            // A null or empty key is passed straight to Validate through a throwaway logger;
            // messageData is never checked, so null data goes into the message as is.
            if (String.IsNullOrEmpty(messageKey))
            {
                poActionLogger log = new poActionLogger();
                log.AddError("Parameter:messageKey is required.", "FenvoviaHubMessageFactory.CreateBrokerMessage");
                log.Validate();
            }
            // Kind is MessageBroker with no TargetKind or Target set, and each call builds its own
            // Audience list, so changing one message's audience leaves the others untouched.
            poHubMessage result = new poHubMessage() { Kind = poHubMessageKind.MessageBroker, MessageKey = messageKey, MessageData = messageData, Audience = new List<poHubClientKindEnum> { poHubClientKindEnum.Win } };

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static poHubMessage CreateGroupBrokerMessage(String messageKey, String messageData, String group)
        {
            if (String.IsNullOrEmpty(messageKey))
            {
                poActionLogger log = new poActionLogger();
                log.AddError("Parameter:messageKey is required.", "FenvoviaHubMessageFactory.CreateBrokerMessage");
                log.Validate();
            }
            // Each missing input gets its own logger and Validate call, so the key is reported
            // before the group is even looked at.
            if (String.IsNullOrEmpty(group))
            {
                poActionLogger log = new poActionLogger();
                log.AddError("Parameter:group is required.", "FenvoviaHubMessageFactory.CreateBrokerMessage");
                log.Validate();
            }
            // Setting TargetKind to Group with Target as the group name is the only difference
            // from CreateBrokerMessage, apart from messageData being typed as a string.
            poHubMessage result = new poHubMessage() { Kind = poHubMessageKind.MessageBroker, MessageKey = messageKey, MessageData = messageData, TargetKind = poHubTargetEnum.Group, Target = group, Audience = new List<poHubClientKindEnum> { poHubClientKindEnum.Win } };

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static poHubMessage CreateOperationMessage(string application, string logic, string method, Dictionary<string, object> args)
        {
            // Unlike the broker factories, one logger collects all three checks and Validate runs
            // once, so a call missing both logic and method reports both together; args is not
            // checked and may be null.
            poActionLogger log = new poActionLogger();

            if (String.IsNullOrEmpty(application))
            {
                log.AddError("Parameter:application is required.", "FenvoviaHubMessageFactory.CreateOperationMessage");
            }

            if (String.IsNullOrEmpty(logic))
            {
                log.AddError("Parameter:Logic is required.", "FenvoviaHubMessageFactory.CreateOperationMessage");
            }

            if (String.IsNullOrEmpty(method))
            {
                log.AddError("Parameter:method is required.", "FenvoviaHubMessageFactory.CreateOperationMessage");
            }

            if (log.HasErrors())
            {
                log.Validate();
            }
            poHubMessage result = new poHubMessage() { Kind = poHubMessageKind.Operation, Application = application, Logic = logic, Method = method, Args = args, Audience = new List<poHubClientKindEnum> { poHubClientKindEnum.Win } };
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static poHubMessage CreateGroupBrokerCrudMessage(String crudKey, Object crudEntityData, String group)
        {
            poActionLogger log = new poActionLogger();
            if (String.IsNullOrEmpty(crudKey))
            {
                log.AddError("crudKey parameter is required.", "FenvoviaHubMessageFactory.CreateBrokerMessage");
                log.Validate();
            }
            // The key must equal one of the three Crud constants by ordinal string equality; for
            // example, the Insert key passes, while BrokerKey_Connected reaches this branch.
            if (crudKey != poHubMessageFactory.BrokerKey_CrudInsert && crudKey != poHubMessageFactory.BrokerKey_CrudUpdate && crudKey != poHubMessageFactory.BrokerKey_CrudDelete)
            {
                log.AddError("fireEvent parameter must be a valid value. (BrokerKey_CrudInsert, BrokerKey_CrudUpdate or BrokerKey_CrudDelete)", "FenvoviaHubMessageFactory.CreateBrokerMessage");
                log.Validate();
            }
            // The same log instance receives every error in this method, so each later Validate
            // call is made on a log that also holds any earlier errors.
            if (poSys.IsNull(crudEntityData))
            {
                log.AddError("crudEntity parameter is required.", "FenvoviaHubMessageFactory.CreateBrokerMessage");
                log.Validate();
            }
          
            if ( String.IsNullOrEmpty(group))
            {
                log.AddError("Parameter:group is required.", "FenvoviaHubMessageFactory.CreateBrokerMessage");
                log.Validate();
            }
            // Same shape as CreateGroupBrokerMessage, except MessageData is the entity object and
            // MessageKey is limited to the Crud keys.
            poHubMessage result = new poHubMessage() { Kind = poHubMessageKind.MessageBroker, MessageKey = crudKey, MessageData = crudEntityData, TargetKind = poHubTargetEnum.Group, Target = group, Audience = new List<poHubClientKindEnum> { poHubClientKindEnum.Win } };

            return result;
        }

    }
}
