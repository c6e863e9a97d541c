/*
 * Wraps a connection failure with an error code, which is NoError when none is given, and every
 * constructor funnels into the three-argument one.
 */
using System;

namespace com.obrovan.dweb.interfacing
{
    public class ConnectionException : Exception
    {
        private readonly ConnectionErrorCodes m_ErrorCode;

        public ConnectionException() : this(ConnectionErrorCodes.NoError, null) { }
        public ConnectionException(string message) : this(ConnectionErrorCodes.NoError, message) { }

        public ConnectionException(ConnectionErrorCodes errorCode, string message) : this(errorCode, message, null) { }

        public ConnectionException(string message, Exception inner) : this(ConnectionErrorCodes.NoError, message, inner) { }
        public ConnectionException(ConnectionErrorCodes errorCode, string message, Exception inner)
            : base("ConnectionException: " + message + (inner != null ? (": " + inner.Message) : ""), inner)
        {
            this.m_ErrorCode = errorCode;
        }

        public ConnectionErrorCodes ErrorCode => m_ErrorCode;
    }
}
