using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Authorize
{
    /// <summary>
    /// Tokens kept under one registry key of the current user, each protected for the user (DPAPI)
    /// and stored base64url-encoded, the form the Working Folder client's CryptoToken reads.
    /// </summary>
    class TokenStore
    {
        private static readonly byte[] _entropy = new byte[16];

        private readonly string _keyPath;

        public TokenStore(string keyPath)
        {
            _keyPath = keyPath;
        }

        /// <summary>
        /// Stores the token under the name; false when there is no token or it cannot be stored.
        /// </summary>
        public bool Save(string name, string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return false;
            }
            try
            {
                byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(token), _entropy, DataProtectionScope.CurrentUser);
                string text = Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_keyPath))
                {
                    key.SetValue(name, text, RegistryValueKind.String);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The token stored under the name, or null when there is none or it cannot be read.
        /// </summary>
        public string Load(string name)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_keyPath))
                {
                    string text = key?.GetValue(name) as string;
                    if (string.IsNullOrEmpty(text))
                    {
                        return null;
                    }
                    text = text.Replace('-', '+').Replace('_', '/');
                    text = text.PadRight(text.Length + (4 - text.Length % 4) % 4, '=');
                    byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(text), _entropy, DataProtectionScope.CurrentUser);
                    return Encoding.UTF8.GetString(data);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Delete(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_keyPath, true))
            {
                key?.DeleteValue(name, false);
            }
        }
    }
}
