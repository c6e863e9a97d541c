/*
 * Specializes the shared server-data exception converter for InvalidServiceStateException; the
 * only thing it adds is a fixed version value of 1.
 */
using com.obrovan.dweb.Contracts.Serializer;
using com.obrovan.dweb.services;

namespace com.obrovan.dweb.Serializer.Services
{
    internal class InvalidServiceStateExceptionConverter : BaseServerDataExceptionConverter<InvalidServiceStateException>
    {
        protected override short Version()
        {
            return 1;
        }
    }
}
