/*
 * Exposes the serial number and yes/no checks for a module, an API license type and a module
 * option. Implementations must also be disposable.
 */
using System;

namespace com.obrovan.agri.services.license
{
    public interface ILicenseService : IDisposable
    {
        string SerialNumber { get; }
        bool HasLicenseForModule(string moduleName);
        bool HasApiLicenseType(string apiLicense);
        bool HasModuleOption(string moduleOptionName);
    }
}
