/*
 * Keeps the connection settings in the current user's registry, in a Taurus subkey two levels
 * below SOFTWARE. Keys open lazily and writable, are created when missing, and stay open until
 * Dispose closes them, so each use should sit in a using block. The first access to the Taurus key
 * in an instance also moves the user, password and URL values from an older top-level Taurus key,
 * then deletes that key. Every getter falls back to a default when its value is absent.
 */
using System;
using Microsoft.Win32;

namespace Taurus
{
    internal class Settings : IDisposable
    {
        private RegistryKey _softwareRegistryKey;
        private RegistryKey _obrovanRegistryKey;
        private RegistryKey _taurusRegistryKey;

        /// <summary>
        /// Opened writable because the subkeys below may have to be created; the key is cached
        /// until Dispose.
        /// </summary>
        private RegistryKey SoftwareRegistryKey => _softwareRegistryKey ?? (_softwareRegistryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true));

        private RegistryKey ObrovanRegistryKey
        {
            get
            {
                if (_obrovanRegistryKey == null)
                {
                    _obrovanRegistryKey = SoftwareRegistryKey.OpenSubKey("Obrovan", true) ?? SoftwareRegistryKey.CreateSubKey("Obrovan");
                }
                return _obrovanRegistryKey;
            }
        }

        private RegistryKey TaurusRegistryKey
        {
            get
            {
                if (_taurusRegistryKey == null)
                {
                    // Opens or creates the key, then copies any older values over whatever it
                    // already holds.
                    _taurusRegistryKey = ObrovanRegistryKey.OpenSubKey("Taurus", true) ?? ObrovanRegistryKey.CreateSubKey("Taurus");

                    var needsToDelete = false;
                    // Backup for previous version, move values to HKEY_CURRENT_USER/SOFTWARE/Obrovan/Taurus.  
                    using (var oldTaurusReg = Registry.CurrentUser.OpenSubKey("Taurus"))
                    {
                        // Each value is cast to String, so a value of another registry type throws
                        // InvalidCastException before the old key is deleted.
                        if (oldTaurusReg != null)
                        {
                            var username = oldTaurusReg.GetValue("username");
                            var password = oldTaurusReg.GetValue("password");
                            var url = oldTaurusReg.GetValue("url");
                            if (username != null)
                            {
                                _taurusRegistryKey.SetValue("username", (String) username);
                            }
                            if (password != null)
                            {
                                _taurusRegistryKey.SetValue("password", (String) password);
                            }
                            if (url != null)
                            {
                                _taurusRegistryKey.SetValue("url", (String) url);
                            }
                            needsToDelete = true;
                        }
                    }
                    // Deleted only after the using block has closed its handle. The false argument
                    // means a key that is already gone is not an error. Later instances find no
                    // old key and skip the migration.
                    if (needsToDelete)
                    {
                        Registry.CurrentUser.DeleteSubKey("Taurus", false);
                    }
                }
                return _taurusRegistryKey;
            }
        }

        public string UserName
        {
            get
            {
                // A missing value casts to null and yields the default; a value of a non-string
                // type would throw here.
                var userName = (String) TaurusRegistryKey.GetValue("username");
                if (userName == null)
                {
                    // default value
                    return "service";
                }
                return userName;
            }

            set
            {
                TaurusRegistryKey.SetValue("username", value);
            }

        }

        public string Password
        {
            get
            {
                var password = (String)TaurusRegistryKey.GetValue("password");
                if (password == null)
                {
                    // default value
                    return "PASSWORD_PLACEHOLDER";
                }
                return password;
            }

            set
            {
                TaurusRegistryKey.SetValue("password", value);
            }

        }

        /// <summary>
        /// A stored string that is not an absolute URI makes new Uri throw UriFormatException from
        /// this getter. The setter stores the URI's string form, and a null value throws.
        /// </summary>
        public Uri UriVpu
        {
            get
            {
                var url = (String)TaurusRegistryKey.GetValue("url");
                if (url == null)
                {
                    return new Uri("http://10.10.10.10");
                }
                return new Uri(url);
            }

            set
            {
                TaurusRegistryKey.SetValue("url", value.ToString());
            }

        }

        public string UdnVpu
        {
            get {
                var udn = (String)TaurusRegistryKey.GetValue("udn");
                if (udn == null)
				{
					return String.Empty;
				}
                return udn;
            }

	        set { TaurusRegistryKey.SetValue("udn", value); }

		}

		/// <summary>
		/// Stored as text, as written by the setter through bool.ToString ("True" or "False"). A
		/// missing value, or one that TryParse rejects such as "yes", reads as false.
		/// </summary>
		public bool UseDiscovery
		{
			get
			{
				var useDiscovery = (String)TaurusRegistryKey.GetValue("useDiscovery");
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

			set { TaurusRegistryKey.SetValue("useDiscovery", value.ToString()); }

		}

		public string FriendlyNameUpnP
		{
			get
			{
				var name = (String)TaurusRegistryKey.GetValue("friendlyNameUPnP");
				if (name == null)
				{
					return string.Empty;
				}
				return name;
			}

			set { TaurusRegistryKey.SetValue("friendlyNameUPnP", value); }

		}

		/// <summary>
		/// Implemented explicitly, so callers reach it through IDisposable, as a using block does.
		/// Keys close child first, and each field is reset to null so a later property access
		/// reopens its key.
		/// </summary>
		void IDisposable.Dispose()
        {
            if (_taurusRegistryKey != null)
            {
                _taurusRegistryKey.Close();
                _taurusRegistryKey = null;
            }

            if (_obrovanRegistryKey != null)
            {
                _obrovanRegistryKey.Close();
                _obrovanRegistryKey = null;
            }

            if (_softwareRegistryKey != null)
            {
                _softwareRegistryKey.Close();
                _softwareRegistryKey = null;
            }
        }
    }
}
