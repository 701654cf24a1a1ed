/*
 * Exception carrying a message, thrown when an IAX operation such as line selection fails.
 */
using System;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    public class IAXMethodException : Exception
    {
        public IAXMethodException(string message) : base(message)
        {
        }
    }
}
