/*
 * Contracts for the IAX voice stack: delegates for events and native callbacks, a ringtone and
 * speaker service, a client interface with registration, line and format settings and events, and
 * a function set whose int, IntPtr and ref signatures mirror native iaxclient calls.
 * IIAXClientClass offers its operations as properties and events, while IIAXFunctions takes raw
 * ints, pointers and callbacks.
 */
using System;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    public delegate void LevelsEventHandler(object sender, IAXLevelsEventArgs e);

    public delegate void OnAudioLevelDelegate(int input, int output);
    public delegate void OnIAXEventDelegate(EventType type, iaxc_event e);
    public delegate void OnLineStateDelegate(int lineNumber);
    public delegate void OnNetStatDelegate(int lineNumber, int rtt, IAXNetStats local, IAXNetStats remote);
    public delegate void OnRegistrationDelegate();
    public delegate void OnTextStateDelegate(int lineNumber, IAXTTextEventType textType, string text);

    /// <summary>
    /// Delegates with these shapes can be handed to native code as callbacks; the event arrives as
    /// an iaxc_event_mar value and the callback returns an int.
    /// </summary>
    public delegate int iaxc_event_callback_t(iaxc_event_mar e);
    public delegate int iaxc_log_callback_t(string log);

    public interface IAudioService
    {
        void SpeakerChange(bool speakerflag = false);
        void StartRingtone(string strSelectedToneName, bool isRinging, TypeOfRingTone typeOfRingTone = TypeOfRingTone.CallsRingTones);
        void StopRingtone();
        void PlayRings(TypeOfRingTone typeOfRingTone, string strSelectedToneName = "");
        void ProximitySensor();
        Array GetRingtonesFiles(TypeOfRingTone ringTones = TypeOfRingTone.CallsRingTones);
    }

    public interface IIAXClientClass
    {
        bool IsInitialized { get; }
        event OnNetStatDelegate OnNetStat;
        /// <summary>
        /// Takes the credentials and the server in one call, together with a register flag.
        /// </summary>
        void Initialize(string user, string password, string server, bool register);
        void StopRing();
        void Play(string toneName);
        void PlayDigit(byte digit);
        void Register(string userName, string password, string server);
        event OnTextStateDelegate OnTextState;
        void UnRegister();
        void ShutDown();
        /// <summary>
        /// AudioFormat is a flags enum, so AllowedFormats can combine codecs: afIAXC_FORMAT_ULAW |
        /// afIAXC_FORMAT_ALAW is 4 | 8 = 12.
        /// </summary>
        AudioFormat PreferredFormat { get; set; }
        event OnLineStateDelegate OnLineState;
        event OnAudioLevelDelegate OnAudioLevel;
        event OnRegistrationDelegate OnRegistration;
        AudioFormat AllowedFormats { get; set; }
        int SilenceThreshold { get; set; }
        string User { get; }
        string Password { get; }
        string Server { get; }
        bool RegistrationRequired { get; }
        IAXLines Lines { get; }
        RegistrationStatus RegistrationStatus { get; }
        string CallerIdName { get; set; }
        string CallerIdNumber { get; set; }
        int NumberOfLines { get; }
        AudioType AudioType { get; }
        void ClearInstance();
    }

    public interface IIAXFunctions
    {
        int Set_cipher_type(int type);
        int Initialize(int calls);
        void Shutdown();
        /// <summary>
        /// Takes the format masks as plain ints, so AudioFormat values are cast, and a combined
        /// mask such as 12 passes through unchanged.
        /// </summary>
        void Set_formats(int preferred, int allowed);
        void Silence_threshold(double thr);
        /// <summary>
        /// The pointer and the four ints are passed by reference, so the call can write new values
        /// back into the caller's variables.
        /// </summary>
        int Audio_devices_get(ref IntPtr devs, ref int nDevs, ref int input, ref int output, ref int ring);
        int Audio_devices_set(int input, int output, int ring);
        /// <summary>
        /// The delegate passed here must stay referenced from managed code for as long as native
        /// code may call it, or the garbage collector can reclaim it.
        /// </summary>
        void Event_callback(iaxc_event_callback_t func);
        event OnIAXEventDelegate EventReceived;
        int Start_processing_thread { get; }
        int Stop_processing_thread { get; }
        int StopProcessingThread();
        int StartProcessingThread();
        int Register(string user, string pass, string host);
        int Unregister(int id);
        void Call(string number, int enable);
        int Select_call(int callNo);
        void Free_event(IntPtr e);
        void Dump_call(int causeCode);
        void Test_mode(bool tm);
        void Answer_call(int callNo);
        void Callerid(string name, string number);
        void Dump_all_calls();
        void Send_dtmf(byte digit);
        IntPtr Version(IntPtr version);
        void Blind_transfer_call(int callNo, string number);
        /// <summary>
        /// One overload plays an iaxc_sound passed by reference together with a ring argument, and
        /// the other plays from a file name; each returns an int.
        /// </summary>
        int Play_sound(ref iaxc_sound sound, int ring);
        int Play_sound(string fileName);
        int Stop_sound(int id);
        int Stop_sound();
        void Debug_iax_set(bool debug);
        int Filepath(string fpath);
        /// <summary>
        /// omsg is an array the caller supplies, since the method cannot replace it; inlen and salt
        /// accompany the input bytes.
        /// </summary>
        int Encrypt_text(byte[] imsg, byte[] omsg, int inlen, byte[] salt);
        int Decrypt_text(byte[] imsg, byte[] omsg, int inlen, byte[] salt);
        int ReadBytes(string resourceName);
        int Mute_mode(int enable);
        int Iax_init(int port);
        int Iax_close();
        int CallSplit(int callNo);
        int MergeCalls();
        void ClearInstance();
        int Iax_set_ipmode(int mode);
    }
}
