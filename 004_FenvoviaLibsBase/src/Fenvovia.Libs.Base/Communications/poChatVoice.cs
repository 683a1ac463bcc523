/*
 * Push-to-talk voice messages between two chat parties: the microphone is captured through NAudio
 * into a WAV file, and each BroadcastAudio call closes that file, returns its bytes, sends them
 * over one TCP connection when the party is in the same subnet, then starts a fresh recording. On
 * the other side, Receive starts a listener thread that reads each accepted connection to its end
 * and raises AudioReceiveEvent, but only for the party's address. A second thread, started in the
 * constructor, replays a ringing sound while the ringing flag is set and raises a timeout event
 * after callingTimeoutMs. SetVoiceNetData must run before RecordAudio, BroadcastAudio or Receive,
 * since it fills the party fields and the record path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NAudio.Wave;

namespace Fenvovia.Libs.Base.Communications
{
    public class poChatVoice
    {
        // Events.
        public delegate void AudioReceiveHandler(byte[] audioBuffer);
        /// <summary>
        /// Raised on the listener thread with the complete received WAV bytes, so handlers run off
        /// the caller's thread.
        /// </summary>
        public event AudioReceiveHandler AudioReceiveEvent;
        public delegate void AudioCallTimeoutHangupHandler(string partyID, string partyIPAddress, string partyUserName);
        /// <summary>
        /// Raised from the ringing thread once a ring lasts longer than callingTimeoutMs; when no
        /// handler is attached, StopRinging is called instead.
        /// </summary>
        public event AudioCallTimeoutHangupHandler AudioCallTimeoutHangupEvent;

        // Local property variables.
        private bool logEnabled;
        private string recordFilePath;
        private string recordFileSuffix;
        private bool sameSubnet;
        /// <summary>
        /// Milliseconds, derived from the seconds passed to the constructor.
        /// </summary>
        private int callingTimeoutMs;

        // Local object variables.
        private Thread receiveThread;
        private Thread ringingThread;
        private WaveIn waveIn;
        private WaveFileWriter waveWriter;

        // Private public variables.
        private string ownerName;
        private string remoteUserName;
        private string remoteID;
        private string remoteIPAddress;
        private int remoteAudioPort;
        private bool isListening;
        private TcpListener listener;
        private IPEndPoint listenEndPoint;
        /// <summary>
        /// Loop flag of the ringing thread; cleared by KillRingingProcess or by VoiceReset with
        /// stopRingingProcess set.
        /// </summary>
        private bool ringingProcessActive;
        /// <summary>
        /// Read by the ringing thread on each pass; setting or clearing it only takes effect there.
        /// </summary>
        private bool ringing;
        private SoundPlayer ringingPlayer;
        private object audioSync;

        // Properties.
        public bool InSameSubnet { get { return sameSubnet; } }
        public string PartyUserName { get { return remoteUserName; } }
        public string PartyID { get { return remoteID; } }
        public string PartyIPAddress { get { return remoteIPAddress; } }
        public int PartyAudioPort { get { return remoteAudioPort; } }

        // Constructor.
        public poChatVoice(string ownerUserName, bool logActivate, int callingTimeout)
        {
            ownerName = ownerUserName;
            logEnabled = logActivate;
            // For example, a callingTimeout of 30 gives 30000 ms.
            callingTimeoutMs = callingTimeout * 1000; // In seconds.
            
            recordFileSuffix = "pylonchataudio.wav";
            // Must be true before the thread starts, or RingingProcess would leave its loop at
            // once.
            ringingProcessActive = true;
            audioSync = new object(); // Audio object sync.
            
            //Ringing thread.
            ringingThread = new Thread(RingingProcess);
            ringingThread.Start();
        }

        // Chat must call this method part by part to initialize voice object.
        public void SetVoiceNetData(string partyUserName, string partyID, string partyIPAddress, int partyAudioPort, bool inSameSubnet)
        {
            // Lets the accept loop started later by Receive run; VoiceReset clears it.
            isListening = true;
            remoteUserName = partyUserName;
            remoteID = partyID;
            remoteIPAddress = partyIPAddress;
            remoteAudioPort = partyAudioPort;
            sameSubnet = inSameSubnet;
            // For example, owner u1 and party u2 give voice_u1_u2_pylonchataudio.wav in the chat
            // directory.
            recordFilePath = poSys.GetDirectoryAndCreate(poSysDirectoryType.Chat) + "\\" + string.Format("voice_{0}_{1}_{2}", ownerName, remoteUserName, recordFileSuffix);
        }

        // Return - FALSE: There is no audio capture device.
        //        - TRUE: There is audio capture device.
        public static bool CanUseAudio()
        {
            // Try to get microphone.
            int micDeviceIndex = -1;
            try
            {
                for (int wavInDevice = 0; wavInDevice < WaveIn.DeviceCount; wavInDevice++)
                {
                    // Matching the substring "icrophone" accepts both "Microphone" and
                    // "microphone"; when several devices match, the last index wins.
                    if (WaveIn.GetCapabilities(wavInDevice).ProductName.Contains("icrophone"))
                        micDeviceIndex = wavInDevice;
                }
            }
            catch (Exception ex)
            {
                // Enumeration errors are swallowed, and the result then depends on the devices
                // matched before the failure.
                poSys.SilentException(ex);
            }

            return micDeviceIndex >= 0;
        }

        // Return - any: Microphone(s) device name.
        //        - none: There is no available microphone.
        public static List<string> GetAudioDevices()
        {
            List<string> outList = new List<string>();
            try
            {
                for (int wavInDevice = 0; wavInDevice < WaveIn.DeviceCount; wavInDevice++)
                {
                    string deviceName = WaveIn.GetCapabilities(wavInDevice).ProductName;
                    // Same name filter as CanUseAudio; names are listed in device index order.
                    if (deviceName.Contains("icrophone"))
                        outList.Add(deviceName);
                }
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }

            return outList;
        }

        // Ringing thread. 
        private void RingingProcess()
        {
            Stopwatch swTakt = new Stopwatch();
            string sRingingFileName = AppDomain.CurrentDomain.BaseDirectory + "\\Chat\\chat_phone_ringing.wav"; //For now its simple...
            // Without the ringing file the thread ends at once, so StartRinging then plays nothing
            // and never raises the timeout event.
            if (!File.Exists(sRingingFileName)) return;
            // Length of one play of the ringtone, used to schedule each replay.
            TimeSpan callSoundLenth = GetSoundLength(sRingingFileName);
            int processTick = 0;
            while (ringingProcessActive)
            {
                try
                {
                    if (ringing) //IsRinging
                    {
                        // First pass after ringing is set: play once, start timing, and count one
                        // play as scheduled.
                        if (!swTakt.IsRunning)
                        {
                            lock (audioSync)
                            {
                                ringingPlayer = new SoundPlayer(sRingingFileName);
                                ringingPlayer.Play();
                            }
                            swTakt.Start();
                            processTick = 1;
                        }
                        else
                        {
                            // Hang up dialling call if timed out.
                            if (swTakt.ElapsedMilliseconds > callingTimeoutMs) //Call Timeout
                            {
                                // Reset stops and zeroes the stopwatch, so if ringing is still
                                // true on the next pass the ring starts over as a new cycle.
                                swTakt.Reset();
                                if (AudioCallTimeoutHangupEvent != null)
                                    AudioCallTimeoutHangupEvent(remoteID, remoteIPAddress, remoteUserName);
                                else
                                    StopRinging(); // Stop.
                                processTick = 0;
                            }
                            else if (swTakt.ElapsedMilliseconds > processTick * callSoundLenth.TotalMilliseconds)
                            {
                                // Replays once the elapsed time passes processTick sound lengths;
                                // with a 3 s sound, replays start after 3000 ms, 6000 ms and so
                                // on, each first stopping and disposing the previous player.
                                lock (audioSync)
                                {
                                    if (ringingPlayer != null)
                                    {
                                        ringingPlayer.Stop();
                                        ringingPlayer.Dispose();
                                        ringingPlayer = null;
                                    }
                                    ringingPlayer = new SoundPlayer(sRingingFileName);
                                    ringingPlayer.Play();
                                    processTick++;
                                }
                            }
                        }
                    }
                    else if (swTakt.IsRunning) //Stop timer if IsRinging stoped.
                        swTakt.Reset();
                }
                catch (Exception ex)
                {
                    // Errors are swallowed and the loop continues, so one failed play does not end
                    // ringing.
                    poSys.SilentException(ex);
                    // Appends to <owner>_ReceiveAudioLog.txt, preferring the inner exception's
                    // message when there is one.
                    if (logEnabled) // Log...
                        using (StreamWriter sw = new StreamWriter(poSys.GetDirectoryAndCreate(poSysDirectoryType.Chat) + "\\" + ownerName + "_ReceiveAudioLog.txt", true))
                            sw.WriteLine(string.Format("{0}. {1} : {2}", DateTime.Now, remoteUserName, ex.InnerException == null ? ex.Message : ex.InnerException.Message));
                }
            }
        }

        // Return - TRUE: Ringing.
        //        - FALSE: Not.
        public bool IsRinging()
        {
            return ringing;
        }

        // Start Ringing.
        public void StartRinging()
        {
            // The sound starts only when the ringing thread next sees the flag.
            ringing = true;
        }

        // Stop Ringing.
        public void StopRinging()
        {
            ringing = false;
            // Stops the sound at once; the ringing thread resets its stopwatch on its next pass.
            if (ringingPlayer != null) { ringingPlayer.Stop(); ringingPlayer.Dispose(); ringingPlayer = null; }
        }

        // Call this end clear Ringing process.
        public void KillRingingProcess()
        {
            // The thread finishes its current pass and exits; a sound already playing is not
            // stopped here.
            ringingProcessActive = false;
        }

        // Return - TRUE: Recording audio capturing from microphone started.
        //        - FALSE: Recording can't start, may be no available microphone.
        public bool RecordAudio() // Before all, check CanUseAudio().
        {
            // Selects the device the same way as CanUseAudio; on false, the WaveIn object is left
            // created but not started.
            waveIn = new WaveIn();

            int micDeviceIndex = -1;
            for (int wavInDevice = 0; wavInDevice < WaveIn.DeviceCount; wavInDevice++)
                if (WaveIn.GetCapabilities(wavInDevice).ProductName.Contains("icrophone")) micDeviceIndex = wavInDevice;
            if (micDeviceIndex == -1) return false;

            waveIn.DeviceNumber = micDeviceIndex;
            // 7000 samples per second with the device's channel count; this two-argument NAudio
            // constructor gives 16-bit PCM.
            waveIn.WaveFormat = new WaveFormat(7000, WaveIn.GetCapabilities(micDeviceIndex).Channels);
            waveIn.DataAvailable += WaveIn_DataAvailable;
            // Creates or overwrites the file at recordFilePath, so SetVoiceNetData must have set
            // the path first.
            waveWriter = new WaveFileWriter(recordFilePath, waveIn.WaveFormat);
            waveIn.StartRecording();
            return true;
        }

        // Return - Recorded audio data. 
        // If this instance SameSubnet==true it broadcast record via Tcp.
        public byte[] BroadcastAudio()
        {
            // Capture is stopped first so no more buffers arrive while the file is closed and
            // read.
            if (waveIn != null) { waveIn.StopRecording(); waveIn.Dispose(); waveIn = null; }
            // The field is cleared before Dispose so WaveIn_DataAvailable, which checks for null,
            // stops writing; disposing completes the WAV header so the file read next is whole.
            if (waveWriter != null) { WaveFileWriter oldWriter = waveWriter; waveWriter = null; oldWriter.Dispose(); }
            // The whole file, header included, is what is returned and sent.
            byte[] audioData = File.ReadAllBytes(recordFilePath);
            if (logEnabled)
                using (StreamWriter sw = new StreamWriter(poSys.GetDirectoryAndCreate(poSysDirectoryType.Chat) + "\\" + ownerName + "_SendAudioLog.txt", true))
                    sw.WriteLine(string.Format("{0}. {1} : {2} bytes", DateTime.Now, remoteUserName, audioData.Length));
            
            // Send Tcp data if party in same subnet.
            if (sameSubnet)
            {
                // remoteIPAddress must parse as an address for the IPv4 socket below.
                IPEndPoint toIPEnd = new IPEndPoint(IPAddress.Parse(remoteIPAddress), remoteAudioPort);

                // No length prefix is sent; the receiver reads until the connection closes, so
                // closing it marks the end of the message.
                using (Socket voiceSock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    voiceSock.Connect(toIPEnd);

                    // Send audio.
                    voiceSock.Send(audioData, 0, audioData.Length, SocketFlags.None);
                    voiceSock.Close();
                }
            }

            // Reset for next record. 
            RecordAudio();
            // The same bytes are returned whether or not they were sent.
            return audioData;
        }

        // This needed by NAudio wave device.
        private void WaveIn_DataAvailable(object sender, WaveInEventArgs e)
        {
            // Guards the window in BroadcastAudio where the writer is being closed.
            if (waveWriter == null) return;
            waveWriter.Write(e.Buffer, 0, e.BytesRecorded);
            // Flushing after each buffer keeps the file on disk current with the capture.
            waveWriter.Flush();
        }

        // Call this when a call initialize with SameSubnet==true, and wait for voice stream.
        public void Receive(int port)
        {
            // Outside the same subnet no listener is created and no audio is received.
            if (!sameSubnet) return; // Act for only same subnet party!
            // Address 0 means the listener accepts on every local interface.
            listenEndPoint = new IPEndPoint(0, port);
            listener = new System.Net.Sockets.TcpListener(listenEndPoint);
            listener.Start();

            // The thread blocks on accepting connections until the listener is stopped.
            receiveThread = new Thread(ListenProcess);
            receiveThread.Start();
        }
        private void ListenProcess()
        {
            try
            {
                while (isListening)
                {
                    // Clearing isListening alone does not unblock this call; stopping the listener
                    // in VoiceReset makes it throw, which ends the loop through the outer catch.
                    TcpClient client = listener.AcceptTcpClient();
                    try
                    {
                        // Connections from any other address are closed without being read.
                        NetworkStream strm = client.GetStream();
                        // Only the party of the call (SetVoiceNetData) is heard.
                        if (((IPEndPoint)client.Client.RemoteEndPoint).Address.Equals(IPAddress.Parse(remoteIPAddress)))
                            ReceiveVoice(strm);
                    }
                    catch (Exception clientEx)
                    {
                        poSys.SilentException(clientEx);
                    }
                    finally
                    {
                        // Each connection is closed after one message, so each voice message uses
                        // its own connection.
                        client.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
                if (logEnabled) // Log...
                    using (StreamWriter sw = new StreamWriter(poSys.GetDirectoryAndCreate(poSysDirectoryType.Chat) + "\\" + ownerName + "_ReceiveAudioLog.txt", true))
                        sw.WriteLine(string.Format("{0}. {1} : {2}", DateTime.Now, remoteUserName, ex.InnerException == null ? ex.Message : ex.InnerException.Message));
            }
        }

        // Return - Length of Sound File.
        public TimeSpan GetSoundLength(string fileName)
        {
            // TotalTime is computed from the WAV header's data length and format.
            WaveFileReader wf = new WaveFileReader(fileName);
            return wf.TotalTime;
        }

        // Receive voice.
        private void ReceiveVoice(NetworkStream strm)
        {
            // Blocks until the sender closes the connection.
            byte[] cltData = ReadAllData(strm);
            if (logEnabled) // Log...
                using (StreamWriter sw = new StreamWriter(poSys.GetDirectoryAndCreate(poSysDirectoryType.Chat) + "\\" + ownerName + "_ReceiveAudioLog.txt", true))
                    sw.WriteLine(string.Format("{0}. {1} : {2} bytes", DateTime.Now, remoteUserName, cltData.Length));

            // Let main know data.
            if (AudioReceiveEvent != null) AudioReceiveEvent(cltData);
        }
        private byte[] ReadAllData(NetworkStream strm)
        {
            // Disposing the stream here closes it before ListenProcess closes the client.
            using (strm)
            {
                byte[] buffer = new Byte[1024];
                using (MemoryStream dataStream = new MemoryStream())
                {
                    int bytesRead;
                    // Read returns 0 only once the sender has closed, so the loop gathers the full
                    // message in 1024-byte chunks.
                    while ((bytesRead = strm.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        dataStream.Write(buffer, 0, bytesRead);
                    }
                    return dataStream.ToArray();
                }
            }
        }
        
        // Voice Reset...
        public void VoiceReset(bool closeConnection, bool stopRingingProcess = false)
        {
            // Keeps the accept loop from taking further connections once the current accept
            // returns.
            isListening = false;

            // If there is a listening party, close it.
            if (closeConnection && listener != null)
            {
                // Stopping the listener makes a blocked accept throw, ending ListenProcess.
                listener.Stop();
                listener = null;
            }

            // The ringing thread keeps running unless stopRingingProcess is true, so a later
            // StartRinging still rings.
            if (stopRingingProcess) ringingProcessActive = false;
            ringing = false;
            if (ringingPlayer != null) { ringingPlayer.Stop(); ringingPlayer.Dispose(); ringingPlayer = null; }
            // Stops capture so no more buffers reach the writer before it is disposed below.
            if (waveIn != null) { waveIn.StopRecording(); waveIn.Dispose(); }
            if (waveWriter != null) waveWriter.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
