/*
 * Carries first name, last name and password for a new account; FirstName is fixed after
 * construction, while LastName and Password have public setters.
 */
using System.ComponentModel.Design;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class CreateAccount
    {
        public string FirstName { get; private set; }

        public string LastName { get; set; }

        public string Password { get; set; }

        public CreateAccount(string firstName, string lastName, string password)
        {
            FirstName = firstName;
            LastName = lastName;
            Password = password;
        }
    }
}
