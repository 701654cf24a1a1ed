/*
 * Carries one integer mute value, set by the constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
	public class MuteUnMuteMessage
	{
		public int IsMute { get; private set; }

		public MuteUnMuteMessage(int isMute)
		{
			IsMute = isMute;
		}
	}
}
