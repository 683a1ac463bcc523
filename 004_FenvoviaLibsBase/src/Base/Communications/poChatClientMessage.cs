/*
 * Holds one chat message as a flat data-contract object. Its public properties carry sender and
 * recipient identity, text, optional image and audio bytes, ports and flags, so the data-contract
 * serializers, including the JSON one imported here, can handle it. Clone builds a new instance
 * and Copy overwrites an existing one, both by assigning every property in turn. Neither copies
 * the arrays or the name list, so the copies share them with the source. The three media checks
 * look only at whether the image and audio buffers are non-null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Fenvovia.Libs.Base.Communications
{
    /// <summary>
    /// Only properties marked DataMember enter the data contract; the backing fields carry no
    /// attribute, so contract serialization goes through the property accessors.
    /// </summary>
    [Serializable, DataContract]
    public class poChatClientMessage
    {
        /// <summary>
        /// Each property is a plain get/set over its own backing field with no validation. The
        /// NoInlining attribute on accessors and methods only stops the JIT from inlining them and
        /// changes no result.
        /// </summary>
        string _ID; [DataMember] public string ID { [MethodImpl(MethodImplOptions.NoInlining)]get { return _ID; } [MethodImpl(MethodImplOptions.NoInlining)]set { _ID = value; } }
        string _OwnerID; [DataMember] public string OwnerID { [MethodImpl(MethodImplOptions.NoInlining)]get { return _OwnerID; } [MethodImpl(MethodImplOptions.NoInlining)]set { _OwnerID = value; } }
        string _OwnerComputerName; [DataMember] public string OwnerComputerName { [MethodImpl(MethodImplOptions.NoInlining)]get { return _OwnerComputerName; } [MethodImpl(MethodImplOptions.NoInlining)]set { _OwnerComputerName = value; } }
        string _OwnerIPAddress; [DataMember] public string OwnerIPAddress { [MethodImpl(MethodImplOptions.NoInlining)]get { return _OwnerIPAddress; } [MethodImpl(MethodImplOptions.NoInlining)]set { _OwnerIPAddress = value; } }
        string _OwnerUserName; [DataMember] public string OwnerUserName { [MethodImpl(MethodImplOptions.NoInlining)]get { return _OwnerUserName; } [MethodImpl(MethodImplOptions.NoInlining)]set { _OwnerUserName = value; } }
        string _PartyID; [DataMember] public string PartyID { [MethodImpl(MethodImplOptions.NoInlining)]get { return _PartyID; } [MethodImpl(MethodImplOptions.NoInlining)]set { _PartyID = value; } }
        string _PartyIPAddress; [DataMember] public string PartyIPAddress { [MethodImpl(MethodImplOptions.NoInlining)]get { return _PartyIPAddress; } [MethodImpl(MethodImplOptions.NoInlining)]set { _PartyIPAddress = value; } }
        string _PartyUserName; [DataMember] public string PartyUserName { [MethodImpl(MethodImplOptions.NoInlining)]get { return _PartyUserName; } [MethodImpl(MethodImplOptions.NoInlining)]set { _PartyUserName = value; } }
        string _Message; [DataMember] public string Message { [MethodImpl(MethodImplOptions.NoInlining)]get { return _Message; } [MethodImpl(MethodImplOptions.NoInlining)]set { _Message = value; } }
        /// <summary>
        /// Image and Audio hold raw byte buffers; a null buffer means no media of that kind to
        /// MediaMessage, CameraMessage and AudioMessage.
        /// </summary>
        byte[] _Image; [DataMember] public byte[] Image { [MethodImpl(MethodImplOptions.NoInlining)]get { return _Image; } [MethodImpl(MethodImplOptions.NoInlining)]set { _Image = value; } }
        byte[] _Audio; [DataMember] public byte[] Audio { [MethodImpl(MethodImplOptions.NoInlining)]get { return _Audio; } [MethodImpl(MethodImplOptions.NoInlining)]set { _Audio = value; } }
        /// <summary>
        /// Action, State and UserStatus are plain integers; nothing here limits their range, and a
        /// new instance holds 0 in each.
        /// </summary>
        int _Action; [DataMember] public int Action { [MethodImpl(MethodImplOptions.NoInlining)]get { return _Action; } [MethodImpl(MethodImplOptions.NoInlining)]set { _Action = value; } }
        /// <summary>
        /// CreateDate is nullable, so a message can carry no timestamp; it stays null until set.
        /// </summary>
        DateTime? _CreateDate; [DataMember] public System.DateTime? CreateDate { [MethodImpl(MethodImplOptions.NoInlining)]get { return _CreateDate; } [MethodImpl(MethodImplOptions.NoInlining)]set { _CreateDate = value; } }
        int _State; [DataMember] public int State { [MethodImpl(MethodImplOptions.NoInlining)]get { return _State; } [MethodImpl(MethodImplOptions.NoInlining)]set { _State = value; } }
        bool _Typing; [DataMember] public bool Typing { [MethodImpl(MethodImplOptions.NoInlining)]get { return _Typing; } [MethodImpl(MethodImplOptions.NoInlining)]set { _Typing = value; } }
        bool _ReadStateChanged; [DataMember] public bool ReadStateChanged { [MethodImpl(MethodImplOptions.NoInlining)]get { return _ReadStateChanged; } [MethodImpl(MethodImplOptions.NoInlining)]set { _ReadStateChanged = value; } }
        int _UserStatus;[DataMember] public int UserStatus { [MethodImpl(MethodImplOptions.NoInlining)]get { return _UserStatus; } [MethodImpl(MethodImplOptions.NoInlining)]set { _UserStatus = value; } }
        int _AudioPort; [DataMember] public int AudioPort { [MethodImpl(MethodImplOptions.NoInlining)]get { return _AudioPort; } [MethodImpl(MethodImplOptions.NoInlining)]set { _AudioPort = value; } }
        int _CameraPort; [DataMember] public int CameraPort { [MethodImpl(MethodImplOptions.NoInlining)]get { return _CameraPort; } [MethodImpl(MethodImplOptions.NoInlining)]set { _CameraPort = value; } }
        bool _AudioUsage; [DataMember] public bool AudioUsage { [MethodImpl(MethodImplOptions.NoInlining)]get { return _AudioUsage; } [MethodImpl(MethodImplOptions.NoInlining)]set { _AudioUsage = value; } }
        bool _CameraUsage; [DataMember] public bool CameraUsage { [MethodImpl(MethodImplOptions.NoInlining)]get { return _CameraUsage; } [MethodImpl(MethodImplOptions.NoInlining)]set { _CameraUsage = value; } }
        /// <summary>
        /// ChatUserNames is a list reference, so changing the list through one message also changes
        /// it in any clone or copy made from it.
        /// </summary>
        List<string> _ChatUserNames; [DataMember] public List<string> ChatUserNames { [MethodImpl(MethodImplOptions.NoInlining)]get { return _ChatUserNames; } [MethodImpl(MethodImplOptions.NoInlining)]set { _ChatUserNames = value; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poChatClientMessage Clone() {
            // Builds a shallow copy. Shared strings are harmless because they are immutable, but
            // Image, Audio and ChatUserNames point at the same arrays and list as the original,
            // e.g. writing clone.Image[0] also changes this.Image[0]. All 22 properties are listed
            // here and in Copy, so a new property must be added to both.
            return new poChatClientMessage() {
                ID = this.ID,
                OwnerID = this.OwnerID,
                OwnerComputerName = this.OwnerComputerName,
                OwnerIPAddress = this.OwnerIPAddress,
                OwnerUserName = this.OwnerUserName,
                PartyID = this.PartyID,
                PartyIPAddress = this.PartyIPAddress,
                PartyUserName = this.PartyUserName,
                Message = this.Message,
                Image = this.Image,
                Audio = this.Audio,
                AudioPort = this.AudioPort,
                CameraPort = this.CameraPort,
                UserStatus = this.UserStatus,
                ReadStateChanged = this.ReadStateChanged,
                Action = this.Action,
                CreateDate = this.CreateDate,
                State = this.State,
                Typing = this.Typing,
                ChatUserNames = this.ChatUserNames,
                AudioUsage = this.AudioUsage,
                CameraUsage = this.CameraUsage
            }; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Copy(poChatClientMessage clientMessage) {
            // A null source is ignored and leaves this instance unchanged instead of throwing.
            if (clientMessage == null) return;
            // Overwrites all 22 properties in place, keeping this object's identity; like Clone it
            // shares the byte arrays and the name list with the source.
            this.ID = clientMessage.ID;
            this.OwnerID = clientMessage.OwnerID;
            this.OwnerComputerName = clientMessage.OwnerComputerName;
            this.OwnerIPAddress = clientMessage.OwnerIPAddress;
            this.OwnerUserName = clientMessage.OwnerUserName;
            this.PartyID = clientMessage.PartyID;
            this.PartyIPAddress = clientMessage.PartyIPAddress;
            this.PartyUserName = clientMessage.PartyUserName;
            this.Message = clientMessage.Message;
            this.Image = clientMessage.Image;
            this.CameraPort = clientMessage.CameraPort;
            this.Audio = clientMessage.Audio;
            this.AudioPort = clientMessage.AudioPort;
            this.Action = clientMessage.Action;
            this.CreateDate = clientMessage.CreateDate;
            this.State = clientMessage.State;
            this.Typing = clientMessage.Typing;
            this.UserStatus = clientMessage.UserStatus;
            this.ReadStateChanged = clientMessage.ReadStateChanged;
            this.ChatUserNames = clientMessage.ChatUserNames;
            this.AudioUsage = clientMessage.AudioUsage;
            this.CameraUsage = clientMessage.CameraUsage;
        }

        /// <summary>
        /// True when either buffer is non-null; an empty array still counts, so Image = new byte[0]
        /// makes this true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MediaMessage() { return (this.Image != null || this.Audio != null); }

        /// <summary>
        /// Checks only the Image buffer; CameraUsage and CameraPort do not affect the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CameraMessage() { return (this.Image != null); }

        /// <summary>
        /// Checks only the Audio buffer, ignoring AudioUsage and AudioPort.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AudioMessage() { return (this.Audio != null); }
        
        /// <summary>
        /// Leaves every property at its default: null references, 0 integers and false flags. The
        /// data-contract serializers do not run this constructor when deserializing, so setup added
        /// here would not apply to received messages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poChatClientMessage() { }
    }
}
