/*
 * Reads licensing data from a server proxy (serial number, authorization code, license state,
 * owner) and registers the product by uploading an unlock code together with the bytes of a
 * license file. Permission checks branch on the channel version, so older servers get fixed
 * answers or a plain false instead of a proxy call. The service subscribes to no server events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.obrovan.agri.license;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.io;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.services;
using com.obrovan.dweb.util;

namespace com.obrovan.agri.services.license {
	public class LicenseService : BaseDWebService<LicenseServiceProxy>, ILicenseService {
		private const string LICENSEMANAGER = "AgriLicenseManagerImpl";
        /// <summary>
        /// Filled on the first Owner read and not refreshed afterwards by this class.
        /// </summary>
        private Owner _owner;

        public LicenseService() : this(DWebChannel.GetChannel())
		{
		}

		public LicenseService(DWebChannel channel): base(new LicenseServiceProxy(channel))
		{

		}

		public string SerialNumber
		{
			get { return ServiceProxy.serialNumber; }
		}

		public string AuthorizationCode
		{
			get { return ServiceProxy.authorizationCode; }
		}

		public LicenseState LicenseState
		{
			// An enum cast does not check its value, so a number with no matching LicenseState
			// member is passed through unchanged.
			get { return (LicenseState)ServiceProxy.licenseState; }
		}

        public Owner Owner
        {
            get
            {
                // If the proxy returns null, the next read asks the proxy again.
                if (_owner == null)
                {
                    _owner = ServiceProxy.Owner;
                }
                return _owner;
            }
        }

		protected override List<EventTemplate> GetServiceEvents()
		{
			return new List<EventTemplate>();
		}

		public void Register(string UnlockCode, string LicenseFilePath)
		{

			FileInfo f = new FileInfo(LicenseFilePath);

			// Files larger than 10240 bytes are rejected before opening, and a missing file
			// already throws when Length is read.
			if (f.Length > 1024*10)
			{//license file should be small
				throw new Exception("Invalid file: " + LicenseFilePath);
			}

			try
			{

                using (BinaryReader reader = new BinaryReader(File.Open(LicenseFilePath, FileMode.Open)))
                {
                    // The size limit above keeps the length within int range, so the whole file is
                    // read in one call.
                    var fileContent = reader.ReadBytes((int)f.Length);
                    ServiceProxy.register(UnlockCode, fileContent);
                }
			}
			catch (Exception e)
			{
				// The failure is reported through HandleException and then rethrown, so callers
				// still see it.
				HandleException(e);
				throw e;
			}
		}

		public bool HasLicenseForModule(string ModuleName)
		{
			return ServiceProxy.hasLicenseForModule(ModuleName);
		}

		public bool HasApiLicenseType(string ApiLicense) {
			// Below version 549 the name is upper-cased and matched against five fixed names, so
			// "location" returns true and any other name returns false. A null name throws on this
			// path.
			if(Channel.Version >= 549) {
				return ServiceProxy.hasApiLicenseType(ApiLicense);
			} else {
				if(ApiLicense.ToUpper().Equals("LIVESTOCK")) return true;
				if(ApiLicense.ToUpper().Equals("ATTENTION")) return true;
				if(ApiLicense.ToUpper().Equals("CALENDAR")) return true;
				if(ApiLicense.ToUpper().Equals("LOCATION")) return true;
				if(ApiLicense.ToUpper().Equals("ACTIVITY")) return true;
			}
			return false;
		}

		public bool HasModuleOption(String ModuleOptionName)
		{
			// For example, version 584 asks the server and 582 returns false. Exactly 583 asks
			// only when BuildNumber is above 550, and otherwise returns false without a call.
			if(Channel.Version > 583) {
				return ServiceProxy.hasModuleOption(ModuleOptionName);
			} else if(Channel.Version < 583) {
				return false;
			} else {
				return (Channel.BuildNumber > 550) && ServiceProxy.hasModuleOption(ModuleOptionName);
			}
		}

		public string GetLicenseProperty(string propertyName)
		{
			return ServiceProxy.GetLicenseProperty(propertyName);
		}

		/// <summary>
		/// Left empty because GetServiceEvents registers no events.
		/// </summary>
		public override void OnDWebEvent(AbstractServerDataEvent evt)
		{

		}
	}
}
