// Stand-in for the native iaxclient library (IAX2 calls), which can't be had here. It keeps the
// registrations and the state of each call line and reports them as iaxclient events. It has no
// network and no audio: no call reaches a PBX or another device, and tones, DTMF digits, mute,
// codecs and merging change nothing. Written from the callers (SharedClient's IAXFunctions and
// IAXClientClass), not from the library.
using System;
using System.Threading;

namespace IAXClient
{
    public static class IaxEngine
    {
        // Event types, call state bits and the "accepted" registration reply, as the callers'
        // EventType, IAXCallState and IAXRegistrationReply read them.
        public const int EventState = 3, EventRegistration = 8;
        public const int Free = 0, Active = 1 << 1, Outgoing = 1 << 2, Ringing = 1 << 3, Complete = 1 << 4;
        public const int RegistrationAck = 18;

        /// <summary>
        /// Raised for each event as (type, call number or registration id, call state or reply).
        /// </summary>
        public static event Action<int, int, int> Event;

        private static int[] calls = new int[0];
        private static int selected;
        private static int lastRegistrationId;
        private static int lastSoundId;

        public static int Initialize(int lines)
        {
            calls = new int[lines];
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
        /// The stand-in PBX accepts every registration at once.
        /// </summary>
        public static int Register(string user, string pass, string host)
        {
            int id = Interlocked.Increment(ref lastRegistrationId);
            Event?.Invoke(EventRegistration, id, RegistrationAck);
            return id;
        }

        public static int Unregister(int id) => 0;

        /// <summary>
        /// Dials on the selected line, or on the first free one when that is taken; the call rings
        /// until it is answered or dropped.
        /// </summary>
        public static void Call(string dialString, int encryption)
        {
            int callNo = selected < calls.Length && calls[selected] == Free ? selected : Array.IndexOf(calls, Free);
            if (callNo >= 0)
            {
                selected = callNo;
                SetState(callNo, Active | Outgoing | Ringing);
            }
        }

        public static void Answer_call(int callNo)
        {
            if (callNo < calls.Length && calls[callNo] != Free)
            {
                selected = callNo;
                SetState(callNo, (calls[callNo] & Outgoing) | Active | Complete);
            }
        }

        /// <summary>
        /// Drops the selected call.
        /// </summary>
        public static void Dump_call(int causeCode) => Drop(selected);

        public static void Dump_all_calls()
        {
            for (int callNo = 0; callNo < calls.Length; callNo++)
                Drop(callNo);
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
        public static void Blind_transfer_call(int callNo, string number) => Drop(callNo);

        public static int Play_sound(string fileName) => Interlocked.Increment(ref lastSoundId);

        public static int Stop_sound() => 0;

        public static void Send_dtmf(byte digit) { }

        public static int Mute_mode(int enable) => 0;

        public static void Set_formats(int preferred, int allowed) { }

        public static int MergeCalls() => 0;

        private static void Drop(int callNo)
        {
            if (callNo < calls.Length && calls[callNo] != Free)
                SetState(callNo, Free);
        }

        private static void SetState(int callNo, int state)
        {
            calls[callNo] = state;
            Event?.Invoke(EventState, callNo, state);
        }
    }
}
