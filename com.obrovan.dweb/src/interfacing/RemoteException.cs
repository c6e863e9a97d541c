/*
 * Exception type that carries only a message, serialised by RemoteExceptionConverter. It equals
 * another RemoteException when the base class considers the two equal.
 */
using System;
using com.obrovan.dweb.io;
using com.obrovan.dweb.Serializer.Interfacing;
using Newtonsoft.Json;

namespace com.obrovan.dweb.interfacing
{
    [JsonConverter(typeof(RemoteExceptionConverter))]
    public class RemoteException : AbstractServerDataException
    {
        /// <summary>
        /// The parameterless form passes a null message.
        /// </summary>
        public RemoteException() : this(null)
        {
        }
        public RemoteException(String message) : base(message)
        {
        }

        public override Boolean Equals(Object obj)
        {
            return obj is RemoteException && base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
