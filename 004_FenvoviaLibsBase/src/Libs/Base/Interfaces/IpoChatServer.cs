/*
 * A disposable chat server with one callback event. Every operation returns object and identifies
 * the caller by owner ID, IP address and user name. The ten peer operations from Calling to
 * ReadMessage also take the party's ID, IP address and user name.
 */
using Fenvovia.Libs.Base;
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoChatServer : IDisposable
    {
        event Communications.poChatComEventHandlers.CallbackHandler CallbackEvent;

        /// <summary>
        /// Connect also takes the computer name, a list of chat user names, and audio and camera
        /// port numbers.
        /// </summary>
        object Connect(string ownerID, string ownerIPAddress, string ownerComputerName, string ownerUserName, List<string> ChatUserNames, int audioPort, int cameraPort);
        object Disconnect(string ownerID, string ownerIPAddress, string ownerUserName);
        /// <summary>
        /// Alive sends the audio and camera ports again and adds an optional creation date.
        /// </summary>
        object Alive(string ownerID, string ownerIPAddress, string ownerUserName, int audioPort, int cameraPort, DateTime? createDate);
        object Calling(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName);
        object Answer(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName);
        object Hangup(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName);
        object PostMessage(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName, string message);
        /// <summary>
        /// Camera images and audio are passed as raw byte arrays.
        /// </summary>
        object PostCamera(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName, byte[] image);
        object PostAudio(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName, byte[] audio);
        /// <summary>
        /// The usage and typing calls carry a bool toggle instead of a payload.
        /// </summary>
        object CameraUsage(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName, bool enable);
        object AudioUsage(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName, bool enable);
        object Typing(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName, bool typing);
        object ReadMessage(string ownerID, string ownerIPAddress, string ownerUserName, string partyID, string partyIPAddress, string partyUserName, string messageID);
        /// <summary>
        /// User status is an int code and is sent without a party.
        /// </summary>
        object PostUserStatus(string ownerID, string ownerIPAddress, string ownerUserName, int userStatus);
    }
}
