using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// Settings read from the plug-in's registry key, name checks and small helpers of the services.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Registry key (under HKLM) that holds the communication settings; set by WFServer.SetRegistryRoot.
        /// </summary>
        public static string strKeyRoot = @"SOFTWARE\DRAVONOR\SymeDor Document Information Entry\ExtDWDI";

        /// <summary>
        /// Longest object name the server takes.
        /// </summary>
        private const int MAX_NAME_LENGTH = 255;

        /// <summary>
        /// Characters a folder or document name may not hold.
        /// </summary>
        private static readonly char[] InvalidNameChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        /// <summary>
        /// Reads a DWORD value of the settings key; a missing key or value gives the default.
        /// </summary>
        private static int ReadSetting(string name, int defaultValue)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(strKeyRoot))
                {
                    return key == null ? defaultValue : Convert.ToInt32(key.GetValue(name, defaultValue));
                }
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 1 turns on debug tracing (value DEBUG_MODE).
        /// </summary>
        public static int GetDebugModeFlag()
        {
            return ReadSetting("DEBUG_MODE", 0);
        }

        /// <summary>
        /// Number of retries of a transfer (value RETRY_TIMES, default 2).
        /// </summary>
        public static int GetRetryTimes()
        {
            return ReadSetting("RETRY_TIMES", 2);
        }

        /// <summary>
        /// Wait between retries in milliseconds (value RETRY_INTERVAL, default 3000).
        /// </summary>
        public static int GetRetryInterval()
        {
            return ReadSetting("RETRY_INTERVAL", 3000);
        }

        /// <summary>
        /// HRESULT of an exception: a COMException's own code, else the runtime's.
        /// </summary>
        public static int GetErrCode(Exception ex)
        {
            COMException comEx = ex as COMException;
            return comEx != null ? comEx.ErrorCode : Marshal.GetHRForException(ex);
        }

        /// <summary>
        /// Whether a name can be given to a folder or document: not blank, no forbidden or control
        /// character, no trailing dot or space, and not too long.
        /// </summary>
        public static bool CheckName(string name)
        {
            if (string.IsNullOrWhiteSpace(name) || name.IndexOfAny(InvalidNameChars) >= 0 || name.Any(char.IsControl))
            {
                return false;
            }
            return !name.EndsWith(".") && !name.EndsWith(" ") && CheckNameLength(name);
        }

        /// <summary>
        /// Whether a name is within the length the server takes.
        /// </summary>
        public static bool CheckNameLength(string name)
        {
            return name != null && name.Length <= MAX_NAME_LENGTH;
        }

        /// <summary>
        /// Makes a bitmap handle from image bytes; the caller owns it.
        /// </summary>
        public static IntPtr GetImageHandle(byte[] imageBytes)
        {
            using (MemoryStream stream = new MemoryStream(imageBytes))
            using (Bitmap bitmap = new Bitmap(stream))
            {
                return bitmap.GetHbitmap();
            }
        }

        /// <summary>
        /// Local path a download is written to. Without a file name the destination path is the
        /// file itself; an empty result means its folder does not exist.
        /// </summary>
        public static string GetDownloadFilePath(string strDestPath, string strFileName, string strExtension, out string strNewName)
        {
            strNewName = string.Empty;
            string path = string.IsNullOrEmpty(strFileName) ? strDestPath : Path.Combine(strDestPath, strFileName + strExtension);
            if (string.IsNullOrEmpty(path) || !Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path))))
            {
                return string.Empty;
            }
            strNewName = Path.GetFileName(path);
            return Path.GetFullPath(path);
        }

        /// <summary>
        /// Whether any network interface (the loopback one included) is up.
        /// </summary>
        public static bool IsInternetAvailable()
        {
            try
            {
                return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                    || n.NetworkInterfaceType == NetworkInterfaceType.Loopback);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether the sign-in window can keep its cookies: the user's cookie folder exists or can be made.
        /// </summary>
        public static bool isCookieAvailableForIE(string logPath)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Cookies);
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cookies");
            }
            try
            {
                Directory.CreateDirectory(folder);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(Logger.CreateLogMessage("isCookieAvailableForIE", folder, ex.Message), true, logPath);
                return false;
            }
        }
    }
}
