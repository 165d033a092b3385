/*
 * Turns a stored token back into text: DecryptToken decodes it with decodeBase64URLSafe,
 * unprotects the bytes with Windows DPAPI for the current user, passing _entropy, and reads the
 * result as UTF-8. Unprotect succeeds only for the same user and entropy used when protecting; any
 * failure, including bad Base64 or null input, returns string.Empty.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.Classes
{
    public static class CryptoToken
    {
        static private byte[] _entropy = { 0x00, 0x00, 0x00, 0x00,
                                0x00, 0x00, 0x00, 0x00,
                                0x00, 0x00, 0x00, 0x00,
                                0x00, 0x00, 0x00, 0x00 };

        internal static string DecryptToken(string encryptedToken)
        {
            string stcToken = string.Empty;

            try
            {
                byte[] b = decodeBase64URLSafe(encryptedToken);

                byte[] bAfter;
                bAfter = ProtectedData.Unprotect(b, _entropy,
                    DataProtectionScope.CurrentUser);
                stcToken = System.Text.Encoding.UTF8.GetString(bAfter);

            }
            catch (Exception)
            {
                stcToken = string.Empty;
            }

            return stcToken;
        }
        internal static byte[] decodeBase64URLSafe(string source)
        {
            // Example: 10 characters leave 2, so 2 '=' are added; a remainder of 1 gets 3, which
            // FromBase64String rejects.
            int padSize = source.Length % 4;
            if (padSize != 0)
            {
                padSize = 4 - padSize;
            }

            return Convert.FromBase64String(
                source.Replace('_', '/').Replace('-', '+').PadRight(source.Length + padSize, '=')
                );
        }
    }
}
