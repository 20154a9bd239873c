/*
 * Exception type for errors in user input that carries only a message.
 */
using System;

namespace Scout.Common.Libraries.Utils
{
    public class UserInputException : Exception
    {
        public UserInputException(string message) : base(message)
        {
        }
    }
}
