/*
 * Handles RemoteException entirely through BaseServerDataExceptionConverter, adding only format
 * version 1 and no fields of its own.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.interfacing;

namespace com.obrovan.dweb.Serializer.Interfacing
{
    internal class RemoteExceptionConverter : BaseServerDataExceptionConverter<RemoteException>
    {
        protected override short Version()
        {
            return 1;
        }
    }
}
