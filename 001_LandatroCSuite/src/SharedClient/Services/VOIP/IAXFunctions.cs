/*
 * Passes each iaxclient function on to IaxEngine. The engine's two static events, Event and Text,
 * are repacked into iaxc_event structs and raised through EventReceived with their EventType.
 * ClearInstance removes those handlers and shuts the engine down.
 */
using System;
using IAXClient;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    /// <summary>
    /// The iaxclient functions, one by one over the engine (IaxEngine), whose events come back
    /// through EventReceived. Functions nothing in the app calls are not in the engine: they report
    /// -1 or do nothing.
    /// </summary>
    public class IAXFunctions : IIAXFunctions
    {
        public event OnIAXEventDelegate EventReceived;

        /// <summary>
        /// IaxEngine's events are static, so every instance adds its own handlers until
        /// ClearInstance removes them.
        /// </summary>
        public IAXFunctions()
        {
            IaxEngine.Event += OnEngineEvent;
            IaxEngine.Text += OnEngineText;
        }

        /// <summary>
        /// Text arrives as a string and is turned back into the struct's byte buffer, so listeners
        /// read it the same way as any other iaxc_event.
        /// </summary>
        private unsafe void OnEngineText(int callNo, int type, string message)
        {
            var e = new iaxc_event();
            e.text.type = type;
            e.text.callNo = callNo;
            // Encoding.GetBytes throws if message is null.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(message);
            // At most 255 UTF-8 bytes are copied. Longer text is cut, and the cut can fall inside
            // a multi-byte character.
            for (int i = 0; i < bytes.Length && i < 255; i++)
                e.text.message[i] = bytes[i];
            EventReceived?.Invoke(EventType.etIAXC_EVENT_TEXT, e);
        }

        /// <summary>
        /// A registration event puts number and value into reg as id and reply. Every other type
        /// puts them into call as call number and state.
        /// </summary>
        private void OnEngineEvent(int type, int number, int value)
        {
            var e = new iaxc_event();
            if (type == (int)EventType.etIAXC_EVENT_REGISTRATION)
            {
                e.reg.id = number;
                e.reg.reply = value;
            }
            else
            {
                e.call.callNo = number;
                e.call.state = value;
            }
            // The type number is cast straight to EventType without a check.
            EventReceived?.Invoke((EventType)type, e);
        }

        public int Initialize(int calls) => IaxEngine.Initialize(calls);
        public void Shutdown() => IaxEngine.Shutdown();
        public void Set_formats(int preferred, int allowed) => IaxEngine.Set_formats(preferred, allowed);
        /// <summary>
        /// Reading this property starts the processing thread, the same as StartProcessingThread.
        /// </summary>
        public int Start_processing_thread => IaxEngine.StartProcessingThread();
        /// <summary>
        /// Reading this property stops the processing thread.
        /// </summary>
        public int Stop_processing_thread => IaxEngine.StopProcessingThread();
        public int StopProcessingThread() => IaxEngine.StopProcessingThread();
        public int StartProcessingThread() => IaxEngine.StartProcessingThread();
        public int Register(string user, string pass, string host) => IaxEngine.Register(user, pass, host);
        public int Unregister(int id) => IaxEngine.Unregister(id);
        public void Call(string number, int enable) => IaxEngine.Call(number, enable);
        public int Select_call(int callNo) => IaxEngine.Select_call(callNo);
        public void Dump_call(int causeCode) => IaxEngine.Dump_call(causeCode);
        public void Answer_call(int callNo) => IaxEngine.Answer_call(callNo);
        public void Dump_all_calls() => IaxEngine.Dump_all_calls();
        public void Send_dtmf(byte digit) => IaxEngine.Send_dtmf(digit);
        public void Blind_transfer_call(int callNo, string number) => IaxEngine.Blind_transfer_call(callNo, number);
        public int Play_sound(string fileName) => IaxEngine.Play_sound(fileName);
        public int Stop_sound() => IaxEngine.Stop_sound();
        public int Mute_mode(int enable) => IaxEngine.Mute_mode(enable);
        public int Iax_init(int port) => IaxEngine.Iax_init(port);
        public int Iax_close() => IaxEngine.Iax_close();
        public int MergeCalls() => IaxEngine.MergeCalls();
        public int Iax_set_ipmode(int mode) => IaxEngine.Iax_set_ipmode(mode);

        /// <summary>
        /// The handlers are removed before the engine shuts down, so its events no longer reach
        /// this instance.
        /// </summary>
        public void ClearInstance()
        {
            IaxEngine.Event -= OnEngineEvent;
            IaxEngine.Text -= OnEngineText;
            IaxEngine.Shutdown();
        }

        public int Set_cipher_type(int type) => -1;
        public void Silence_threshold(double thr) { }
        /// <summary>
        /// The ref arguments are left unchanged, and the result is always -1.
        /// </summary>
        public int Audio_devices_get(ref IntPtr devs, ref int nDevs, ref int input, ref int output, ref int ring) => -1;
        public int Audio_devices_set(int input, int output, int ring) => -1;
        public void Event_callback(iaxc_event_callback_t func) { }
        public void Free_event(IntPtr e) { }
        public void Test_mode(bool tm) { }
        public void Callerid(string name, string number) { }
        /// <summary>
        /// Ignores its argument and always returns a zero pointer.
        /// </summary>
        public IntPtr Version(IntPtr version) => IntPtr.Zero;
        /// <summary>
        /// This overload never reaches the engine, while the string Play_sound above does.
        /// </summary>
        public int Play_sound(ref iaxc_sound sound, int ring) => -1;
        public int Stop_sound(int id) => -1;
        public void Debug_iax_set(bool debug) { }
        public int Filepath(string fpath) => -1;
        public int Encrypt_text(byte[] imsg, byte[] omsg, int inlen, byte[] salt) => -1;
        public int Decrypt_text(byte[] imsg, byte[] omsg, int inlen, byte[] salt) => -1;
        public int ReadBytes(string resourceName) => -1;
        public int CallSplit(int callNo) => -1;
    }
}
