using System.Collections.ObjectModel;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    /// <summary>
    /// represent a read-only list of IAX audio devices.
    ///  you can only select one audio device for each usage type - eg, you may only select ONE device as input device.
    /// </summary>
    public class IAXAudioDevices : ReadOnlyCollection<IAXAudioDevice>
    {
        protected readonly IIAXFunctions IAXFunctions;

        /// <summary>
        /// Each id stays 0 until it is selected or set, so the first Select call also sends 0 for
        /// the other two usages.
        /// </summary>
        private int FInputDevice;
        private int FOutputDevice;
        private int FRingDevice;

        public IAXAudioDevices(System.Collections.Generic.IList<IAXAudioDevice> list, IIAXFunctions iaxFunctions) : base(list)
        {
            IAXFunctions = iaxFunctions;
        }

        private void SetAudioDevices()
        {
            // All three selections go to the engine together on every call, so the two unchanged
            // ids are sent again. Any nonzero result counts as a refusal.
            if (IAXFunctions.Audio_devices_set(FInputDevice, FOutputDevice, FRingDevice) != 0)
            {
                throw new IAXMethodException("Set device error!");
            }
        }

        /// <summary>
        ///  Selects the input device
        /// </summary>
        public void SelectInputAudioDevice(int deviceId)
        {
            FInputDevice = deviceId;
            SetAudioDevices();
        }

        /// <summary>
        /// Select the output device
        /// </summary>
        public void SelectOutPutAudioDevice(int deviceId)
        {
            FOutputDevice = deviceId;
            SetAudioDevices();
        }

        /// <summary>
        /// Select the ring device
        /// </summary>
        public void SelectRingAudioDevice(int deviceId)
        {
            FRingDevice = deviceId;
            SetAudioDevices();
        }

        /// <summary>
        /// The internal setters store an id without passing it to the engine.
        /// </summary>
        public int SelectedInputAudioDevice { get => FInputDevice; internal set => FInputDevice = value; }
        public int SelectedOutputAudioDevice { get => FOutputDevice; internal set => FOutputDevice = value; }
        public int SelectedRingAudioDevice { get => FRingDevice; internal set => FRingDevice = value; }
    }
}
