/*
 * Reports whether an account creation attempt succeeded or failed; Success is 0.
 */
using Realms;
namespace Landatro.CSuite.SharedClient
{
	public enum CreateAccountStatus
	{
		Success,
		Failed
	}
}
