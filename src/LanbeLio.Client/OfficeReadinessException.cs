/*
 * Base type shared by the readiness errors above; it only passes the message on to Exception.
 */
using System;

namespace LanbeLio.Client
{
    public class OfficeReadinessException : Exception
    {
        public OfficeReadinessException(string message)
            : base(message) { } 
    }
}
