/*
 * Exception for storage failures that passes its type and message to CLogger.Error whenever it is
 * built with a message. The parameterless form logs nothing.
 */
using System;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.interfacing
{
    public class StorageException : Exception
    {
        public StorageException()
        {
        }

        public StorageException(string message) : base(message)
        {
            CLogger.Error(GetType (), message);
        }

        public StorageException(string message, Exception inner) : base(message, inner)
        {
            CLogger.Error(GetType (), message);
        }
    }

}
