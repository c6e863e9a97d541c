/*
 * Saves every value of the program's settings key under the current user when constructed. On
 * Dispose it deletes the key with its subkeys and writes those values back, so a test can change
 * the settings freely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Tests
{
    /// <summary>Keeps the user's saved Taurus settings as a test found them, and puts them back when disposed.</summary>
    public sealed class KeptSettings : IDisposable
    {
        private const string Key = @"SOFTWARE\Obrovan\Taurus";
        private readonly Dictionary<string, object> _values;

        public KeptSettings()
        {
            using (var taurus = Registry.CurrentUser.OpenSubKey(Key))
            {
                // _values stays null when the key does not exist, and Dispose then leaves the key
                // deleted.
                _values = taurus?.GetValueNames().ToDictionary(name => name, name => taurus.GetValue(name));
            }
        }

        public void Dispose()
        {
            // false means no exception is thrown when the key is already gone.
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            if (_values == null)
            {
                return;
            }
            using (var taurus = Registry.CurrentUser.CreateSubKey(Key))
            {
                foreach (var value in _values)
                {
                    taurus.SetValue(value.Key, value.Value);
                }
            }
        }
    }
}
