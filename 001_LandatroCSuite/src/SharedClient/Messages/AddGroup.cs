/*
 * Holds one Friend model, given to the constructor and read-only to other classes.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using Models;

    public class AddGroup
    {
        public Friend Friend { get; private set; }

        public AddGroup(Friend friend)
        {
            Friend = friend;
        }
    }
}
