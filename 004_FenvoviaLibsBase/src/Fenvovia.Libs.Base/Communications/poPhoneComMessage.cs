/*
 * Carries the state of a phone connection between parts of the program, together with
 * data-contract shapes for client messages and for host service byte payloads. Reset moves the
 * current Owner, Action and Failure into the Reset* properties and then sets them to None. Clone
 * copies identity, client and call values into a fresh instance.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.Communications
{
    [Serializable]
    public class poPhoneComMessage
    {
        #region Public Properties
        public bool MultipleTapiConnectionFailed { get; set; }
        public bool TapiConnectionFailed { get; set; }
        public bool PhoneLineOwner { get; set; }
        public bool BreakConnection { get; set; }
        public bool StartManualConnection { get; set; }

        public string ClientID { get; set; }
        public string ComputerName { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? ClientDate { get; set; }
        public DateTime? UpdateDate { get; set; }

        public poPhoneComMessageOwner Owner { get; set; }
        public poPhoneComMessageAction Action { get; set; }
        public poPhoneComMessageFailure Failure { get; set; }

        public poPhoneComMessageOwner ResetOwner { get; set; }
        public poPhoneComMessageAction ResetAction { get; set; }
        public poPhoneComMessageFailure ResetFailure { get; set; }

        public string PhoneNumber { get; set; }
        public double Duration { get; set; }

        public string ErrorMessage { get; set; }
        #endregion

        #region Constructor
        public poPhoneComMessage()
        {
            // Set only here, so each Clone gets its own construction time instead of copying the
            // source's.
            CreationDate = DateTime.Now;

            // The Reset* values take whatever defaults Owner, Action and Failure hold at this
            // point, and then those three become None.
            Reset();
        }
        #endregion

        #region Public Methods
        public void Reset()
        {
            // Keeps the previous state readable after clearing it. A second Reset in a row
            // overwrites the saved values with None.
            ResetOwner = Owner;
            ResetAction = Action;
            ResetFailure = Failure;

            Owner = poPhoneComMessageOwner.None;
            Action = poPhoneComMessageAction.None;
            Failure = poPhoneComMessageFailure.None;
        }
        public poPhoneComMessage Clone()
        {
            // The five bool flags, UpdateDate, ErrorMessage and the Reset* values are not copied.
            // The initializer runs after the constructor's Reset, so the copied Owner, Action and
            // Failure stay set.
            return new poPhoneComMessage()
            {
                ClientID = ClientID,
                ClientDate = ClientDate,
                ComputerName = ComputerName,

                Owner = Owner,
                Action = Action,
                Failure = Failure,

                PhoneNumber = PhoneNumber,
                Duration = Duration,
            };
        }
        #endregion
    }

    [Serializable]
    [DataContract]
    public class poPhoneClientMessage
    {
        [DataMember]
        public string ClientID { get; set; }
        [DataMember]
        public string ComputerName { get; set; }
        [DataMember]
        public string PhoneLineAddress { get; set; }
        [DataMember]
        public string PhoneNumber { get; set; }
        [DataMember]
        public int Action { get; set; }
    }

    [DataContract]
    public class poHostServiceRequestContract
    {
        [DataMember]
        public bool Compressed { get; set; }
        [DataMember]
        public byte[] Data { get; set; }
    }
    [DataContract]
    public class poHostServiceResultContract
    {
        [DataMember]
        public byte[] Data { get; set; }
    }
}
