/*
 * Exception type with an optional message that adds no fields or behavior of its own.
 */
using System;

namespace LanbeLio.Client.Exceptions
{
    public class WindowNotFoundException : Exception
    {
        public WindowNotFoundException() : base() { }
        public WindowNotFoundException(string message) : base(message) { }
    }
}
