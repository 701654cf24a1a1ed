namespace Landatro.CSuite.SharedClient.Messages
{
	using System.Collections.Generic;

	using Landatro.CSuite.SharedClient.Models;

	/// <summary>
	/// Deletes the given call log entries; the list is held by reference.
	/// </summary>
	public class DeleteCallLogs
	{
		public List<VoiceCallLog> CallLogItems { get; private set; }

        public DeleteCallLogs(List<VoiceCallLog> callLogItems)
        {
            CallLogItems = callLogItems;
        }
	}
}
