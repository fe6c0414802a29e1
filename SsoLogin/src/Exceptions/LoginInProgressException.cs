using System;

namespace SsoLogin.Exceptions
{
    /// <summary>
    /// Standard exception constructors: none, message only, or message and inner exception.
    /// </summary>
    public class LoginInProgressException : Exception
    {
        public LoginInProgressException()
        {
        }

        public LoginInProgressException(string message) : base(message)
        {
        }

        public LoginInProgressException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
