/*
 * Wraps the iaxclient functions as one voice account with a fixed set of call lines. Initialize
 * starts the engine and the processing thread, then either registers or marks registration as not
 * required. Register sends the request only. RegistrationStatus and each line's state change
 * later, when IAXFunctions raises EventReceived, and the matching events tell listeners. ShutDown
 * stops the thread and the engine.
 */
using System.Collections.Generic;
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    /// <summary>
    /// The IAX client of one voice account: its credentials, registration and call lines
    /// (SharedUtils.NoOfLines of them), kept up to date from the events of IAXFunctions. Calls are
    /// placed, answered and dropped through Lines.
    /// </summary>
    public class IAXClientClass : IIAXClientClass
    {
        private readonly IIAXFunctions IAXFunctions;
        private readonly IAXLines FLines;
        /// <summary>
        /// The id Register got from the engine; UnRegister passes it back. It stays 0 until
        /// Register runs.
        /// </summary>
        private int FRegistrationId;
        /// <summary>
        /// Both formats go to the engine together whenever either changes. Setting one before the
        /// other sends 0 for the unset one.
        /// </summary>
        private AudioFormat FPreferredFormat;
        private AudioFormat FAllowedFormats;

        public event OnNetStatDelegate OnNetStat;
        public event OnTextStateDelegate OnTextState;
        public event OnLineStateDelegate OnLineState;
        public event OnAudioLevelDelegate OnAudioLevel;
        public event OnRegistrationDelegate OnRegistration;

        /// <summary>
        /// The audio service is not used: tones go through IAXFunctions, and the caller drives the
        /// ringtones and the speaker itself.
        /// </summary>
        public IAXClientClass(IIAXFunctions iaxFunctions, IAudioService audioService)
        {
            IAXFunctions = iaxFunctions;
            // Subscribed for the life of the object; nothing here unsubscribes.
            IAXFunctions.EventReceived += IAXFunctions_EventReceived;
            var lines = new List<IAXLine>();
            // Line i is created with index i, from 0 to NoOfLines - 1. State events find their
            // line by the engine's call number, so line indices and call numbers must match.
            FLines = new IAXLines(iaxFunctions, lines, this);
            for (int i = 0; i < SharedUtils.NoOfLines; i++)
                lines.Add(new IAXLine(iaxFunctions, FLines, i));
        }

        public bool IsInitialized { get; private set; }
        public string User { get; private set; }
        public string Password { get; private set; }
        public string Server { get; private set; }
        public bool RegistrationRequired { get; private set; }
        /// <summary>
        /// Starts unregistered until Initialize or a registration event changes it.
        /// </summary>
        public RegistrationStatus RegistrationStatus { get; private set; } = RegistrationStatus.rsUnRegistered;
        public IAXLines Lines => FLines;
        public int NumberOfLines => FLines.Count;
        /// <summary>
        /// Read from the app-wide settings on every access, not stored per client.
        /// </summary>
        public AudioType AudioType => AppSettings.Instance.AudioType;
        public int SilenceThreshold { get; set; }
        public string CallerIdName { get; set; }
        public string CallerIdNumber { get; set; }

        public AudioFormat PreferredFormat
        {
            get => FPreferredFormat;
            set { FPreferredFormat = value; IAXFunctions.Set_formats((int)FPreferredFormat, (int)FAllowedFormats); }
        }

        public AudioFormat AllowedFormats
        {
            get => FAllowedFormats;
            set { FAllowedFormats = value; IAXFunctions.Set_formats((int)FPreferredFormat, (int)FAllowedFormats); }
        }

        public void Initialize(string user, string password, string server, bool register)
        {
            // The engine is sized by the line count, so the lines must exist first; the
            // constructor makes sure of that.
            IAXFunctions.Initialize(NumberOfLines);
            // The processing thread starts before any Register call, which returns at once and
            // leaves the reply to arrive as an event.
            IAXFunctions.StartProcessingThread();
            IsInitialized = true;
            User = user;
            Password = password;
            Server = server;
            RegistrationRequired = register;
            // When registering, RegistrationStatus stays as it was until the reply event arrives.
            if (register)
                Register(user, password, server);
            else
                RegistrationStatus = RegistrationStatus.rsNotRequired;
        }

        /// <summary>
        /// RegistrationStatus changes when the server's answer arrives as an event.
        /// </summary>
        public void Register(string userName, string password, string server)
        {
            User = userName;
            Password = password;
            Server = server;
            // Calling Register again replaces the stored id, so UnRegister only acts on the latest
            // registration.
            FRegistrationId = IAXFunctions.Register(userName, password, server);
        }

        public void UnRegister()
        {
            IAXFunctions.Unregister(FRegistrationId);
            // Set at once, without waiting for an engine event.
            RegistrationStatus = RegistrationStatus.rsUnRegistered;
        }

        public void ShutDown()
        {
            // The thread is stopped before the engine is shut down.
            IAXFunctions.StopProcessingThread();
            IAXFunctions.Shutdown();
            IsInitialized = false;
            RegistrationStatus = RegistrationStatus.rsUnRegistered;
        }

        public void ClearInstance() => ShutDown();

        public void Play(string toneName) => IAXFunctions.Play_sound(toneName);

        public void StopRing() => IAXFunctions.Stop_sound();

        public void PlayDigit(byte digit) => IAXFunctions.Send_dtmf(digit);

        /// <summary>
        /// Unsafe because the text message is a fixed byte buffer inside the event struct.
        /// </summary>
        private unsafe void IAXFunctions_EventReceived(EventType type, iaxc_event e)
        {
            switch (type)
            {
                case EventType.etIAXC_EVENT_TEXT:
                    // Decodes the buffer as UTF-8 up to its first zero byte.
                    OnTextState?.Invoke(e.text.callNo, (IAXTTextEventType)e.text.type, System.Runtime.InteropServices.Marshal.PtrToStringUTF8((System.IntPtr)e.text.message));
                    break;
                case EventType.etIAXC_EVENT_REGISTRATION:
                    // Replies other than Ack, Reject and Timeout leave the status unchanged, but
                    // OnRegistration still fires.
                    switch ((IAXRegistrationReply)e.reg.reply)
                    {
                        case IAXRegistrationReply.Ack:
                            RegistrationStatus = RegistrationStatus.rsCompleted;
                            break;
                        case IAXRegistrationReply.Reject:
                            RegistrationStatus = RegistrationStatus.rsRejected;
                            break;
                        case IAXRegistrationReply.Timeout:
                            RegistrationStatus = RegistrationStatus.rsTimeOut;
                            break;
                    }
                    OnRegistration?.Invoke();
                    break;
                case EventType.etIAXC_EVENT_STATE:
                    // The engine's call number is used directly as the line index.
                    var line = FLines[e.call.callNo];
                    var state = (IAXCallState)e.call.state;
                    line.Active = state.HasFlag(IAXCallState.Active);
                    // Any state without the Outgoing flag counts as incoming, Free included.
                    line.CallDirection = state.HasFlag(IAXCallState.Outgoing) ? CallDirection.cdOutgoing : CallDirection.cdIncoming;
                    // Free is tested by equality, and then the flags in order. For example, a
                    // state with both Ringing and Complete gives csRinging because Ringing is
                    // checked first, and Active with Outgoing only gives csCalling.
                    line.CallStatus = state == IAXCallState.Free ? IaxCallStatus.csNone
                        : state.HasFlag(IAXCallState.Ringing) ? IaxCallStatus.csRinging
                        : state.HasFlag(IAXCallState.Complete) ? IaxCallStatus.csComplete : IaxCallStatus.csCalling;
                    // Listeners get only the call number and read the changed values from Lines.
                    OnLineState?.Invoke(e.call.callNo);
                    break;
            }
        }
    }
}
