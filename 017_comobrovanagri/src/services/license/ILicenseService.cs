using System;
using com.obrovan.agri.license;

namespace com.obrovan.agri.services.license
{
    public interface ILicenseService : IDisposable
    {
        string SerialNumber { get; }
        string AuthorizationCode { get; }
        LicenseState LicenseState { get; }
        Owner Owner { get; }
        void Register(string unlockCode, string licenseFilePath);
        bool HasLicenseForModule(string moduleName);
        bool HasApiLicenseType(string apiLicense);
        bool HasModuleOption(string moduleOptionName);
        string GetLicenseProperty(string propertyName);
    }
}
