using System;
using Microsoft.Win32;

namespace Taurus
{
    internal class Settings : IDisposable
    {
        private RegistryKey _softwareRegisteryKey;
        private RegistryKey _obrovanRegisteryKey;
        private RegistryKey _taurusRegisteryKey;

        private RegistryKey SoftwareRegistryKey => _softwareRegisteryKey ?? (_softwareRegisteryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true));

        private RegistryKey ObrovanRegistryKey
        {
            get
            {
                if (_obrovanRegisteryKey == null)
                {
                    _obrovanRegisteryKey = SoftwareRegistryKey.OpenSubKey("Obrovan", true) ?? SoftwareRegistryKey.CreateSubKey("Obrovan");
                }
                return _obrovanRegisteryKey;
            }
        }

        private RegistryKey TaurusRegisteryKey
        {
            get
            {
                if (_taurusRegisteryKey == null)
                {
                    _taurusRegisteryKey = ObrovanRegistryKey.OpenSubKey("Taurus", true) ?? ObrovanRegistryKey.CreateSubKey("Taurus");

                    var needsToDelete = false;
                    // Backup for previous version, move values to HKEY_CURRENT_USER/SOFTWARE/Obrovan/Taurus.  
                    using (var oldTaurusReg = Registry.CurrentUser.OpenSubKey("Taurus"))
                    {
                        if (oldTaurusReg != null)
                        {
                            var username = oldTaurusReg.GetValue("username");
                            var password = oldTaurusReg.GetValue("password");
                            var url = oldTaurusReg.GetValue("url");
                            if (username != null)
                            {
                                _taurusRegisteryKey.SetValue("username", (String) username);
                            }
                            if (password != null)
                            {
                                _taurusRegisteryKey.SetValue("password", (String) password);
                            }
                            if (url != null)
                            {
                                _taurusRegisteryKey.SetValue("url", (String) url);
                            }
                            needsToDelete = true;
                        }
                    }
                    if (needsToDelete)
                    {
                        Registry.CurrentUser.DeleteSubKey("Taurus", false);
                    }
                }
                return _taurusRegisteryKey;
            }
        }

        public string UserName
        {
            get
            {
                var userName = (String) TaurusRegisteryKey.GetValue("username");
                if (userName == null)
                {
                    // default value
                    return "service";
                }
                return userName;
            }

            set
            {
                TaurusRegisteryKey.SetValue("username", value);
            }

        }

        public string Password
        {
            get
            {
                var password = (String)TaurusRegisteryKey.GetValue("password");
                if (password == null)
                {
                    // default value
                    return "PASSWORD_PLACEHOLDER";
                }
                return password;
            }

            set
            {
                TaurusRegisteryKey.SetValue("password", value);
            }

        }

        public Uri UriVpu
        {
            get
            {
                var url = (String)TaurusRegisteryKey.GetValue("url");
                if (url == null)
                {
                    return new Uri("http://10.10.10.10");
                }
                return new Uri(url);
            }

            set
            {
                TaurusRegisteryKey.SetValue("url", value.ToString());
            }

        }

        public string UdnVpu
        {
            get {
                var udn = (String)TaurusRegisteryKey.GetValue("udn");
                if (udn == null)
				{
					return String.Empty;
				}
                return udn;
            }

	        set { TaurusRegisteryKey.SetValue("udn", value); }

		}

		public bool UseDiscovery
		{
			get
			{
				var useDiscovery = (String)TaurusRegisteryKey.GetValue("useDiscovery");
				if (useDiscovery == null)
				{
					return false;
				}
				bool ret;
				if (!bool.TryParse(useDiscovery, out ret))
				{
					return false;
				}
				return ret;
			}

			set { TaurusRegisteryKey.SetValue("useDiscovery", value.ToString()); }

		}

		public string FriendlyNameUpnP
		{
			get
			{
				var name = (String)TaurusRegisteryKey.GetValue("friendlyNameUPnP");
				if (name == null)
				{
					return string.Empty;
				}
				return name;
			}

			set { TaurusRegisteryKey.SetValue("friendlyNameUPnP", value); }

		}

		void IDisposable.Dispose()
        {
            if (_taurusRegisteryKey != null)
            {
                _taurusRegisteryKey.Close();
                _taurusRegisteryKey = null;
            }

            if (_obrovanRegisteryKey != null)
            {
                _obrovanRegisteryKey.Close();
                _obrovanRegisteryKey = null;
            }

            if (_softwareRegisteryKey != null)
            {
                _softwareRegisteryKey.Close();
                _softwareRegisteryKey = null;
            }
        }
    }
}
