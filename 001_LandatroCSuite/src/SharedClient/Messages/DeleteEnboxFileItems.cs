/*
 * Carries a list of file item ids to delete, stored exactly as passed to the constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;

    public class DeleteEnboxFileItems
	{
		public List<string> FileItems { get; private set; }

		public DeleteEnboxFileItems(List<string> fileItems)
		{
			this.FileItems = fileItems;
		}
	}
}
