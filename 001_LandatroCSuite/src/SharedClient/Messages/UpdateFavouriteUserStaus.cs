/*
 * Carries one user id in a public field that the constructor assigns.
 */
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UpdateFavouriteUserStaus
    {
        public string userId;
        public UpdateFavouriteUserStaus(string _userId)
        {
            userId = _userId;
        }
    }
}
