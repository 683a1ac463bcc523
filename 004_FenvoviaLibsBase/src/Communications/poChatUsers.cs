/*
 * Holds chat presence and call state for a user in two shapes: poChatUser, a contact record with
 * its own message list, and poChatUserServerInfo, which also carries a duplex callback, a web
 * socket callback, a last-alive time and message lists keyed by string. For poChatUser, Update
 * merges an incoming snapshot into an existing instance, reports whether anything differed, and
 * derives the audio and camera commands implied by the call-status transition. Clone and Copy move
 * the identity, presence and call fields between instances. ResetCallInfo clears the call fields
 * of a poChatUserServerInfo.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Communications
{
    /// <summary>
    /// A new instance starts Offline with no call direction or status and an empty, non-null
    /// Messages list.
    /// </summary>
    [Serializable]
    public class poChatUser
    {
        public bool IsWeb { get; set; }
        public poChatUserStatus Status { get; set; }
        public poChatCallDirection CallDirection { get; set; }
        public poChatCallStatus CallStatus { get; set; }
        public bool CameraUse { get; set; }
        public bool AudioUse { get; set; }
        public string CallUserName { get; set; }

        public string ClientID { get; set; }
        public string UserName { get; set; }
        public string ComputerName { get; set; }
        /// <summary>
        /// Image is not carried by Clone, Copy or Update, so it stays as set on each instance.
        /// </summary>
        public byte[] Image { get; set; }
        public bool InSameSubnet { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// Nullable count that Clone and Copy transfer but Update neither compares nor copies.
        /// </summary>
        public int? NewMessages { get; set; }
        public int AudioPort { get; set; }
        public int CameraPort { get; set; }

        /// <summary>
        /// Never transferred between instances; a clone gets the empty list created by the
        /// constructor.
        /// </summary>
        public List<poChatClientMessage> Messages { get; set; }

        public poChatUser()
        {
            this.Status = poChatUserStatus.Offline;
            this.CallDirection = poChatCallDirection.None;
            this.CallStatus = poChatCallStatus.None;
            this.Messages = new List<poChatClientMessage>();
        }

        /// <summary>
        /// Builds a new instance from the same fields Copy assigns; Image is left unset and
        /// Messages is a fresh empty list.
        /// </summary>
        public poChatUser Clone()
        {
            return new poChatUser()
            {
                ClientID = this.ClientID,
                ComputerName = this.ComputerName,
                IPAddress = this.IPAddress,
                UserName = this.UserName,
                Status = this.Status,
                CallDirection = this.CallDirection,
                CallStatus = this.CallStatus,
                CallUserName = this.CallUserName,
                CameraUse = this.CameraUse,
                AudioUse = this.AudioUse,
                NewMessages = this.NewMessages,
                AudioPort = this.AudioPort,
                CameraPort = this.CameraPort,
                InSameSubnet = this.InSameSubnet,
                IsWeb = this.IsWeb,
            };
        }

        /// <summary>
        /// A null source is ignored and leaves this instance unchanged; Image and Messages are
        /// kept.
        /// </summary>
        public void Copy(poChatUser chatUser)
        {
            if (chatUser == null)
                return;

            this.ClientID = chatUser.ClientID;
            this.UserName = chatUser.UserName;
            this.ComputerName = chatUser.ComputerName;
            this.IPAddress = chatUser.IPAddress;
            this.Status = chatUser.Status;
            this.CallDirection = chatUser.CallDirection;
            this.CallStatus = chatUser.CallStatus;
            this.CallUserName = chatUser.CallUserName;
            this.CameraUse = chatUser.CameraUse;
            this.AudioUse = chatUser.AudioUse;
            this.NewMessages = chatUser.NewMessages;
            this.AudioPort = chatUser.AudioPort;
            this.CameraPort = chatUser.CameraPort;
            this.InSameSubnet = chatUser.InSameSubnet;
            this.IsWeb = chatUser.IsWeb;
        }

        /// <summary>
        /// Returns true when at least one compared field differed and was overwritten; UserName,
        /// NewMessages, Image and Messages are not compared. The out values report the media action
        /// for the caller and default to None and false.
        /// </summary>
        public bool Update(poChatUser chatUser, out poChatAudioCommand audioCommand, out poChatCameraCommand cameraCommand, out bool sender)
        {
            audioCommand = poChatAudioCommand.None;
            cameraCommand = poChatCameraCommand.None;
            sender = false;

            // On null every out value keeps its default and nothing is changed.
            if (chatUser == null)
                return false;

            bool change = false;

            if (this.IsWeb != chatUser.IsWeb)
            {
                this.IsWeb = chatUser.IsWeb;
                change = true;
            }
            if (this.ClientID != chatUser.ClientID)
            {
                this.ClientID = chatUser.ClientID;
                change = true;
            }
            if (this.ComputerName != chatUser.ComputerName)
            {
                this.ComputerName = chatUser.ComputerName;
                change = true;
            }
            if (this.IPAddress != chatUser.IPAddress)
            {
                this.IPAddress = chatUser.IPAddress;
                change = true;
            }
            if (this.Status != chatUser.Status)
            {
                this.Status = chatUser.Status;
                change = true;
            }
            if (this.AudioPort != chatUser.AudioPort)
            {
                this.AudioPort = chatUser.AudioPort;
                change = true;
            }
            if (this.CameraPort != chatUser.CameraPort)
            {
                this.CameraPort = chatUser.CameraPort;
                change = true;
            }
            // Direction is overwritten before the call-status check so that sender below reads the
            // incoming direction.
            if (this.CallDirection != chatUser.CallDirection)
            {
                this.CallDirection = chatUser.CallDirection;
                change = true;
            }
            // Compares the old status on this instance with the incoming one, so it must run
            // before CallStatus is overwritten below. Example: old Offering, new Connect, new
            // direction Incoming gives Start, Start and sender true.
            if (this.CallStatus == poChatCallStatus.Offering && chatUser.CallStatus == poChatCallStatus.Connect)
            {
                sender = this.CallDirection == poChatCallDirection.Incoming;
                audioCommand = poChatAudioCommand.Start;
                cameraCommand = poChatCameraCommand.Start;
            }
            else if (this.CallStatus == poChatCallStatus.Connect && chatUser.CallStatus == poChatCallStatus.None)
            {
                // A connected call dropping to None stops both streams; other transitions leave
                // both commands at None.
                audioCommand = poChatAudioCommand.Stop;
                cameraCommand = poChatCameraCommand.Stop;
            }
            if (this.CallStatus != chatUser.CallStatus)
            {
                this.CallStatus = chatUser.CallStatus;
                change = true;
            }
            if (this.CallUserName != chatUser.CallUserName)
            {
                this.CallUserName = chatUser.CallUserName;
                change = true;
            }
            if (this.AudioUse != chatUser.AudioUse)
            {
                this.AudioUse = chatUser.AudioUse;
                change = true;
            }
            if (this.CameraUse != chatUser.CameraUse)
            {
                this.CameraUse = chatUser.CameraUse;
                // CallStatus already holds the incoming value here. During a connected call a
                // camera toggle gives Play or Stop, replacing a Start set above, but a Stop from
                // the hang-up branch is kept. Example: Offering to Connect with CameraUse going
                // from true to false yields audio Start and camera Stop.
                if (this.CallStatus == poChatCallStatus.Connect && cameraCommand != poChatCameraCommand.Stop)
                    cameraCommand = this.CameraUse ? poChatCameraCommand.Play : poChatCameraCommand.Stop;
                change = true;
            }
            if (this.InSameSubnet != chatUser.InSameSubnet)
            {
                this.InSameSubnet = chatUser.InSameSubnet;
                change = true;
            }
            return change;
        }
    }

    /// <summary>
    /// Unlike poChatUser, it has CallingDirection, typing fields and per-key message lists, and no
    /// Clone, Copy or Update.
    /// </summary>
    [Serializable]
    public class poChatUserServerInfo
    {
        public bool IsWeb { get; set; }
        public IpoHostDuplexServiceCallback DuplexCallback { get; set; }
        public WebSocketsBase.IWebSocketCallback WebSocketCallback { get; set; }
        /// <summary>
        /// Created empty by the constructor, so it is non-null until a caller replaces it.
        /// </summary>
        public Dictionary<string, List<poChatClientMessage>> ChatMessages { get; set; }
        public DateTime AliveDate { get; set; }

        public string ClientID { get; set; }
        public string UserName { get; set; }
        public string ComputerName { get; set; }
        public string IPAddress { get; set; }
        public poChatUserStatus Status { get; set; }

        public poChatCallDirection CallingDirection { get; set; }
        public poChatCallStatus CallStatus { get; set; }
        public string CallUserName { get; set; }
        public bool CameraUse { get; set; }
        public bool AudioUse { get; set; }
        public int AudioPort { get; set; }
        public int CameraPort { get; set; }

        public bool Typing { get; set; }
        public string TypingUserName { get; set; }

        public poChatUserServerInfo()
        {
            this.Status = poChatUserStatus.Offline;
            this.CallingDirection = poChatCallDirection.None;
            this.CallStatus = poChatCallStatus.None;
            this.ChatMessages = new Dictionary<string, List<poChatClientMessage>>();
        }

        /// <summary>
        /// Clears only direction, status and call user name; CameraUse, AudioUse, the ports and the
        /// typing fields keep their values.
        /// </summary>
        public void ResetCallInfo()
        {
            this.CallingDirection = poChatCallDirection.None;
            this.CallStatus = poChatCallStatus.None;
            this.CallUserName = null;
        }
    }

}
