/*
 * Invite state codes: Invite is 0, Resend is 1, Active is 10 and Inactivate is 20.
 */
namespace Landatro.CSuite.Core
{
    public enum InviteStatus
    {
        Invite,

        Resend,

        Active = 10,

        Inactivate = 20
    }
}
