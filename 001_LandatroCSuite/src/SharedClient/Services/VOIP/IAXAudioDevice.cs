/*
 * Describes an audio device, read-only: an id, a display name and an AudioCapability value. They
 * are set only through the internal constructors, so code outside the assembly cannot build or
 * change one.
 */
namespace Landatro.CSuite.SharedClient.Services.VOIP
{
	public class IAXAudioDevice
	{
		private int FId;
		private string FName;
		private AudioCapability FCapabilities;

		/// <summary>
		/// This constructor leaves Id at 0, Name null and Capabilities at its default.
		/// </summary>
		internal IAXAudioDevice() { }

		internal IAXAudioDevice(int id, string name, AudioCapability capabilities)
		{
			FId = id;
			FName = name;
			FCapabilities = capabilities;
		}

		public override string ToString()
		{
			// Returns only the name, which is null after the parameterless constructor.
			return FName;
		}
        public int Id
        {
            get
            {
                return FId;
            }
        }
        public string Name
        {
            get
            {
                return FName;
            }
        }
        public AudioCapability Capabilities
        {
            get
            {
                return FCapabilities;
            }
        }
    }
}
