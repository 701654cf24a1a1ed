namespace Landatro.CSuite.SharedClient.Messages
{
	using System.Collections.Generic;
	using System.Linq;

	using Landatro.CSuite.SharedClient.Models;

	/// <summary>
	/// Deletes the given call log entries; the list is held by reference.
	/// </summary>
	public class DeleteCallLogs
	{
		public List<VoiceCallLog> CallLogItems { get; private set; }

		/// <summary>
		/// The call sids of the logs to delete.
		/// </summary>
		public List<string> CallLogs => CallLogItems?.Select(c => c.VoiceCallSid).ToList();

        public DeleteCallLogs(List<VoiceCallLog> callLogItems)
        {
            CallLogItems = callLogItems;
        }
	}
}
