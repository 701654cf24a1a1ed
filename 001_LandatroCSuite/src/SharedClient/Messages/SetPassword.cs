/*
 * Message carrying a password string, fixed at construction and read through a getter with a
 * private setter.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SetPassword
    {
        public string Password { get; private set; }
        public bool IsPasswordSet { get; private set; }
        public SetPassword( string password)
        {
            Password = password;
        }
    }
}
