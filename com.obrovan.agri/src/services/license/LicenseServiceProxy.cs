/*
 * Makes one License RPC per member over the channel's connection and converts each reply with
 * ToObject. Every property getter calls the remote unit again on each read and keeps no copy.
 * Reading serialNumber twice therefore makes two remote calls.
 */
using com.obrovan.dweb.util;
using com.obrovan.dweb.services;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.eventmgt;
using com.obrovan.agri.license;

namespace com.obrovan.agri.services.license
{
	public sealed class LicenseServiceProxy : BaseDWebServiceProxy
	{
		public LicenseServiceProxy(DWebChannel channel) : base(channel) { }

		public string serialNumber
		{
			get
			{
				return Connection.Invoke(new Rpc.Methods.License.GetSerialNumber()).ToObject<string>();
			}
		}

		public string authorizationCode
		{
			get
			{
				return Connection.Invoke(new Rpc.Methods.License.GetAuthorizationCode()).ToObject<string>();
			}
		}

		public int licenseState
		{
			get
			{
				return Connection.Invoke(new Rpc.Methods.License.GetLicenseState()).ToObject<int>();
			}
		}

		public Owner Owner
		{
			get
			{
				return Connection.Invoke(new Rpc.Methods.License.GetOwner()).ToObject<Owner>();
			}
		}

		/// <summary>
		/// Sends the unlock code and the license file bytes together in one Register request and
		/// returns the unit's int reply as is. Neither argument is checked locally.
		/// </summary>
		public int register(string UnlockCode, byte[] licenseFileBytes)
		{
			return Connection.Invoke(new Rpc.Methods.License.Register(UnlockCode, licenseFileBytes)).ToObject<int>();
		}

		public bool hasLicenseForModule(string module)
		{
			return Connection.Invoke(new Rpc.Methods.License.HasLicenseForModule(module)).ToObject<bool>();
		}

		public bool hasApiLicenseType(string ApiLicense)
		{
			return Connection.Invoke(new Rpc.Methods.License.HasApiLicenseType(ApiLicense)).ToObject<bool>();
		}

		public bool hasModuleOption(string ModuleOptionName)
		{
			return Connection.Invoke(new Rpc.Methods.License.HasModuleOption(ModuleOptionName)).ToObject<bool>();
		}

		/// <summary>
		/// Any property name is passed through unchanged, and the reply is converted to a string.
		/// </summary>
		public string GetLicenseProperty(string propertyName)
		{
			return Connection.Invoke(new Rpc.Methods.License.GetLicenseProperty(propertyName)).ToObject<string>();
		}
	}
}
