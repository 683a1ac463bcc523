/*
 * Exchanges raw camera frames between two chat parties over TCP, and only when the party is
 * flagged as being on the same subnet. A sender calls SetCameraNetData and then BroadcastCamera,
 * which opens a new connection for each frame, writes the bytes and closes it. A receiver must
 * also call SetCameraNetData first, because sameSubnet starts false and Receive returns without
 * listening unless it is set. Receive then starts a listener and a background thread that handles
 * one connection at a time and raises CameraReceiveEvent with the bytes. Reset ends that loop, and
 * when asked it also stops the listener.
 */
using Fenvovia.Libs.Base;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Fenvovia.Libs.Base.Communications
{
    public class poChatCamera
    {
        // Events.
        public delegate void CameraReceiveHandler(byte[] cameraBuffer);
        public event CameraReceiveHandler CameraReceiveEvent;

        // Local property variables.
        private bool logEnabled;
        private string targetIPAddress;
        private int targetPort;
        private bool sameSubnet;
        private string ownerName;
        private string remoteUserName;
        private string remoteID;
        private string remoteIPAddress;

        // Local object variables.
        private Thread receiveThread;

        // Privtes publics.
        private bool isListening;
        private TcpListener listener;
        private IPEndPoint listenEndPoint;

        // Properties.
        public bool InSameSubnet { get { return sameSubnet; } }
        public string PartyUserName { get { return remoteUserName; } }
        public string PartyID { get { return remoteID; } }
        public string PartyIPAddress { get { return remoteIPAddress; } }

        // Constructor.
        public poChatCamera(string ownerUserName, string partyUserName, string partyID, string partyIPAddress, bool logActivate)
        {
            // Starts true so the loop in ListenProcess runs as soon as Receive starts it; Reset is
            // the only place that clears it.
            isListening = true;
            ownerName = ownerUserName;
            remoteUserName = partyUserName;
            remoteID = partyID;
            remoteIPAddress = partyIPAddress;
            logEnabled = logActivate;
        }

        // Chat must call this method part by part to initialize camera object.
        public void SetCameraNetData(string ipAddress, int port, bool inSameSubnet)
        {
            targetIPAddress = ipAddress;
            targetPort = port;
            sameSubnet = inSameSubnet;
        }

        // This sub, send camera data to party IPEndPoint.
        public void BroadcastCamera(byte[] cameraData)
        {
            // A null or empty frame is dropped before logging, so it leaves no trace in the send
            // log.
            if (cameraData == null || cameraData.Length == 0) return;
            if (logEnabled)
                using (StreamWriter sw = new StreamWriter(poSys.GetDirectoryAndCreate(poSysDirectoryType.Chat) + "\\" + ownerName + "_SendVideoLog.txt", true))
                    sw.WriteLine(string.Format("{0}. {1} : {2} bytes.", DateTime.Now, remoteUserName, cameraData.Length));
            
            // Send Tcp data if party in same subnet.
            if (sameSubnet)
            {
                IPEndPoint toIPEnd = new IPEndPoint(IPAddress.Parse(targetIPAddress), targetPort);

                // One connection per frame: the receiver treats the end of the connection as the
                // end of the frame, so the socket must be closed after each send.
                using (Socket videoSock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    videoSock.Connect(toIPEnd);

                    // Send camera data.
                    videoSock.Send(cameraData, 0, cameraData.Length, SocketFlags.None);
                    videoSock.Close();
                }
            }
        }

        // Call this when a call initialize with SameSubnet==true, and wait for camera stream.
        public void Receive(int port)
        {
            // This overwrites the port set by SetCameraNetData, so any later BroadcastCamera on
            // this object targets this port as well.
            targetPort = port;
            if (!sameSubnet) return; // Act for only same subnet party!
            // Address 0 is IPAddress.Any, so the listener accepts connections on every local
            // interface.
            listenEndPoint = new IPEndPoint(0, targetPort);
            listener = new System.Net.Sockets.TcpListener(listenEndPoint);
            listener.Start();

            receiveThread = new Thread(ListenProcess);
            receiveThread.Start();
        }

        private void ListenProcess()
        {
            // The flag is only checked between accepts. After Reset the thread stays blocked in
            // AcceptTcpClient until a client connects or the listener is stopped, which makes the
            // accept throw into the catch below.
            while (isListening)
            {
                try
                {
                    TcpClient client = listener.AcceptTcpClient();
                    NetworkStream strm = client.GetStream();
                    ReceiveCamera(strm);
                    client.Close();
                }
                catch (Exception ex)
                {
                    // Any failure ends only the current connection. The loop goes on to the next
                    // accept while isListening is true.
                    poSys.SilentException(ex);
                    if (logEnabled) // Log...
                        using (StreamWriter sw = new StreamWriter(poSys.GetDirectoryAndCreate(poSysDirectoryType.Chat) + "\\" + ownerName + "_ReceiveVideoLog.txt", true))
                            sw.WriteLine(string.Format("{0}. {1} : {2}", DateTime.Now, remoteUserName, ex.InnerException == null ? ex.Message : ex.InnerException.Message));
                }
            }
        }

        private void ReceiveCamera(NetworkStream strm)
        {
            byte[] receivedData = ReadAllData(strm);
            if (logEnabled) // Log...
                using (StreamWriter sw = new StreamWriter(poSys.GetDirectoryAndCreate(poSysDirectoryType.Chat) + "\\" + ownerName + "_ReceiveVideoLog.txt", true))
                    sw.WriteLine(string.Format("{0}. {1} : {2} bytes", DateTime.Now, remoteUserName, receivedData.Length));

            // Handlers run on the receive thread, and the next connection is not accepted until
            // they return.
            if (CameraReceiveEvent != null) CameraReceiveEvent(receivedData);
        }

        private byte[] ReadAllData(NetworkStream strm)
        {
            using (strm)
            {
                byte[] buffer = new Byte[1024];
                using (MemoryStream dataStream = new MemoryStream())
                {
                    int bytesRead;
                    // Reads until Read returns 0, which means the sender has closed. For example,
                    // a 2500-byte frame might arrive as 1024, 1024 and 452 bytes, followed by 0.
                    while ((bytesRead = strm.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        dataStream.Write(buffer, 0, bytesRead);
                    }
                    return dataStream.ToArray();
                }
            }
        }

        // Reset.
        public void Reset(bool closeConnection)
        {
            // The flag is cleared before the listener is stopped, so the accept that fails on Stop
            // leads to a loop exit rather than another accept.
            isListening = false;
            if (closeConnection && listener != null) { listener.Stop(); listener = null; }
            GC.SuppressFinalize(this);
        }
    }
}
