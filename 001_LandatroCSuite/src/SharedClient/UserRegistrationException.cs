using System;

namespace Landatro.CSuite.SharedClient
{
    /// <summary>
    /// A registration call that the server answered with a failure status.
    /// </summary>
    public class UserRegistrationException : Exception
    {
        public UserRegistrationStatus Status { get; private set; }

        public UserRegistrationException(UserRegistrationStatus status) : base(status.ToString())
        {
            Status = status;
        }
    }
}
