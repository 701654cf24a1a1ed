/*
 * Carries a callback id and a FileStatus. FileId returns the same value as CallBackID, and
 * FileStatus is a writable public field.
 */
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UpdateFileStatus
    {
        public string CallBackID { get; }
        public FileStatus FileStatus;

        public string FileId => CallBackID;

        public UpdateFileStatus(string _callBackID, FileStatus status)
		{
			this.CallBackID = _callBackID;
			FileStatus = status;
		}
    }
}
