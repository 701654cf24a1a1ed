// Stand-in for the native iaxclient library (IAX2 calls), which can't be had here. It keeps the
// registrations and the state of each call line and reports them as iaxclient events. Its
// signalling goes to the voice server stand-in (stubs/Server, VoiceServer) as lines of text over
// TCP, which registers numbers and puts calls through between phones. It has no audio: tones,
// DTMF digits, mute, codecs and merging change nothing. Written from the callers (SharedClient's
// IAXFunctions, IAXClientClass and VoipCallManagerActor), not from the library.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace IAXClient
{
    public static class IaxEngine
    {
        // Event types, call state bits and the "accepted" registration reply, as the callers'
        // EventType, IAXCallState and IAXRegistrationReply read them.
        public const int EventState = 3, EventRegistration = 8;
        public const int Free = 0, Active = 1 << 1, Outgoing = 1 << 2, Ringing = 1 << 3, Complete = 1 << 4;
        public const int RegistrationAck = 18, RegistrationReject = 30, RegistrationTimeout = 6;
        public const int TextStatus = 1;
        public const int DefaultPort = 4569;

        /// <summary>
        /// Raised for each event as (type, call number or registration id, call state or reply).
        /// </summary>
        public static event Action<int, int, int> Event;

        /// <summary>
        /// Raised for each text event as (call number, text type, message).
        /// </summary>
        public static event Action<int, int, string> Text;

        private static readonly object sync = new object();
        private static TcpClient link;
        private static StreamWriter writer;
        private static string linkHost;
        private static int[] calls = new int[0];
        // The voice server's id of the call on each line, or null.
        private static string[] callIds = new string[0];
        private static int selected;
        private static int lastRegistrationId;
        private static int lastSoundId;

        public static int Initialize(int lines)
        {
            calls = new int[lines];
            callIds = new string[lines];
            selected = 0;
            return 0;
        }

        public static void Shutdown()
        {
            Dump_all_calls();
            Initialize(0);
        }

        public static int Iax_init(int port) => 0;

        public static int Iax_close() => 0;

        public static int Iax_set_ipmode(int mode) => 0;

        public static int StartProcessingThread() => 0;

        public static int StopProcessingThread() => 0;

        /// <summary>
        /// Registers the number with the voice server at host ("address[:port]"); the server's
        /// answer comes back as a registration event, a server out of reach as a timeout.
        /// </summary>
        public static int Register(string user, string pass, string host)
        {
            int id = Interlocked.Increment(ref lastRegistrationId);
            if (!Send(host, $"REG {id} {user} {pass}"))
                Event?.Invoke(EventRegistration, id, RegistrationTimeout);
            return id;
        }

        public static int Unregister(int id)
        {
            Send(linkHost, "UNREG");
            return 0;
        }

        /// <summary>
        /// Dials "user:password@host/number" on the selected line, or on the first free one when
        /// that is taken; the call rings until the other phone answers or one side drops it.
        /// </summary>
        public static void Call(string dialString, int encryption)
        {
            int callNo = selected < calls.Length && calls[selected] == Free ? selected : Array.IndexOf(calls, Free);
            if (callNo >= 0)
            {
                selected = callNo;
                string callId = Guid.NewGuid().ToString("N");
                string[] hostAndNumber = dialString.Substring(dialString.IndexOf('@') + 1).Split('/');
                callIds[callNo] = callId;
                SetState(callNo, Active | Outgoing | Ringing);
                if (!Send(hostAndNumber[0], $"CALL {callId} {hostAndNumber[1]}"))
                    Ended(callId, "3");
            }
        }

        /// <summary>
        /// Answers an incoming call, which puts it through at both ends.
        /// </summary>
        public static void Answer_call(int callNo)
        {
            if (callNo < calls.Length && (calls[callNo] & (Outgoing | Ringing)) == Ringing)
            {
                selected = callNo;
                SetState(callNo, Active | Complete);
                Send(linkHost, $"ANSWER {callIds[callNo]}");
                Text?.Invoke(callNo, TextStatus, $"Incoming call on line {callNo}");
            }
        }

        /// <summary>
        /// Drops the selected call.
        /// </summary>
        public static void Dump_call(int causeCode) => Drop(selected, causeCode);

        public static void Dump_all_calls()
        {
            for (int callNo = 0; callNo < calls.Length; callNo++)
                Drop(callNo, 16);
        }

        public static int Select_call(int callNo)
        {
            if (callNo < 0 || callNo >= calls.Length)
                return -1;
            selected = callNo;
            return 0;
        }

        /// <summary>
        /// The call goes on to the number it is transferred to, and leaves this line.
        /// </summary>
        public static void Blind_transfer_call(int callNo, string number) => Drop(callNo, 16);

        public static int Play_sound(string fileName) => Interlocked.Increment(ref lastSoundId);

        public static int Stop_sound() => 0;

        public static void Send_dtmf(byte digit) { }

        public static int Mute_mode(int enable) => 0;

        public static void Set_formats(int preferred, int allowed) { }

        public static int MergeCalls() => 0;

        private static void Drop(int callNo, int causeCode)
        {
            if (callNo < calls.Length && calls[callNo] != Free)
            {
                Send(linkHost, $"HANGUP {callIds[callNo]} {causeCode}");
                callIds[callNo] = null;
                SetState(callNo, Free);
            }
        }

        /// <summary>
        /// Sends one line to the voice server at host, over the open link when it goes there, else
        /// over a new one; false when the server can't be reached.
        /// </summary>
        private static bool Send(string host, string line)
        {
            lock (sync)
            {
                try
                {
                    if (link == null || !link.Connected || host != linkHost)
                    {
                        link?.Close();
                        string[] parts = host.Split(':');
                        var client = new TcpClient(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : DefaultPort);
                        link = client;
                        linkHost = host;
                        writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                        new Thread(() => Listen(client)) { IsBackground = true }.Start();
                    }
                    writer.WriteLine(line);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads the voice server's lines: registration answers, calls coming in, answers and
        /// hang-ups from the other phone.
        /// </summary>
        private static void Listen(TcpClient client)
        {
            try
            {
                var reader = new StreamReader(client.GetStream());
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] parts = line.Split(' ');
                    int callNo = Array.IndexOf(callIds, parts[1]);
                    switch (parts[0])
                    {
                        case "REG":
                            Event?.Invoke(EventRegistration, int.Parse(parts[1]), parts[2] == "ok" ? RegistrationAck : RegistrationReject);
                            break;
                        case "RING":
                            callNo = Array.IndexOf(calls, Free);
                            if (callNo < 0)
                            {
                                Send(linkHost, $"HANGUP {parts[1]} 17");
                                break;
                            }
                            callIds[callNo] = parts[1];
                            SetState(callNo, Active | Ringing);
                            Text?.Invoke(callNo, TextStatus, "Call from " + parts[2]);
                            break;
                        case "ANSWER" when callNo >= 0:
                            SetState(callNo, Active | Outgoing | Complete);
                            Text?.Invoke(callNo, TextStatus, $"Call {callNo} accepted");
                            Text?.Invoke(callNo, TextStatus, $"Call {callNo} answered");
                            break;
                        case "HANGUP":
                            Ended(parts[1], parts[2]);
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The other end (or the server) ended the call: its line is freed.
        /// </summary>
        private static void Ended(string callId, string causeCode)
        {
            int callNo = Array.IndexOf(callIds, callId);
            if (callNo >= 0)
            {
                callIds[callNo] = null;
                SetState(callNo, Free);
                Text?.Invoke(callNo, TextStatus, $"Call disconnected by remote,{causeCode}");
            }
        }

        private static void SetState(int callNo, int state)
        {
            calls[callNo] = state;
            Event?.Invoke(EventState, callNo, state);
        }
    }
}
