/*
 * Static helpers shared by the plugins, with no state beyond the constant key list. The registry
 * lookups walk DWKeys in order and stop at the first key that gives a usable answer, so the
 * install data may sit under either key. The version check reads HKLM, and the tablet-mode check
 * reads the current user's shell settings. The rest build paths, split 32-bit values into 16-bit
 * halves, and find or strip control characters.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace TalviTec.SymeDor.Plugin
{
    /// <summary>
    /// 文書情報検索・文書情報登録の共通処理
    /// </summary>
    internal static class Utility
    {
        /// <summary>SymeDor のインストール情報のレジストリキー(どちらか一方にある)</summary>
        private static readonly string[] DWKeys = { @"SOFTWARE\DRAVONOR\MPM3", @"SOFTWARE\TalviTec\MPM3" };

        /// <summary>SymeDor デスクのリンクフォルダ(デスクのルートからの相対パス)</summary>
        private const string DeskLinkFolder = "Link";

        /// <summary>64bit プロセスかどうか</summary>
        public static bool Is64BitProcess
        {
            // Under a 32-bit process on 64-bit Windows, Registry.LocalMachine opens the 32-bit
            // registry view.
            get { return Environment.Is64BitProcess; }
        }

        /// <summary>
        /// SymeDor が指定のバージョン以上でインストールされているかを調べます。
        /// バージョンはインストール情報キーの SystemInfo にある MajorVersion, MinorVersion, PatchVersion です。
        /// </summary>
        /// <param name="version">最低バージョン("9.0.2" の形式)</param>
        /// <returns>true:インストールされている</returns>
        public static bool IsInstalledDW(string version)
        {
            // A key whose version is too low does not end the search, because the other key may
            // still hold a newer install.
            foreach (string dwKey in DWKeys)
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(dwKey + @"\SystemInfo", false))
                {
                    if (key == null)
                    {
                        continue;
                    }
                    // Missing values default to 0. For example, Major 9 and Minor 0 with no
                    // PatchVersion gives 9.0.0.
                    Version installed = new Version(
                        Convert.ToInt32(key.GetValue("MajorVersion", 0)),
                        Convert.ToInt32(key.GetValue("MinorVersion", 0)),
                        Convert.ToInt32(key.GetValue("PatchVersion", 0)));
                    // The minimum is parsed on every pass and throws on a null or malformed
                    // string. A two-part "9.0" has Build -1, so an installed 9.0.0 still satisfies
                    // it.
                    if (installed >= new Version(version))
                    {
                        return true;
                    }
                }
            }
            // Reached when neither SystemInfo key exists or every installed version is below the
            // minimum.
            return false;
        }

        /// <summary>
        /// Windows がタブレットモードかどうかを返します。
        /// </summary>
        public static bool IsTabletMode()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\ImmersiveShell", false))
            {
                // Only the value 1 counts, and a missing key or value reads as not tablet mode.
                return key != null && Convert.ToInt32(key.GetValue("TabletMode", 0)) == 1;
            }
        }

        /// <summary>
        /// 現在のユーザのアプリケーションデータフォルダにある製品フォルダのパスを返します。
        /// </summary>
        /// <param name="name">製品フォルダ名</param>
        public static string GetCurAppdataFolderPath(string name)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
        }

        /// <summary>
        /// パスを連結します。
        /// </summary>
        public static string PathCombine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// SymeDor デスクのリンクフォルダのパス(デスクのルートからの相対パス)を返します。
        /// </summary>
        public static string GetDWDeskLinkFolerPath()
        {
            // The path is relative, so callers must join it to the desk root, for example with
            // PathCombine.
            return DeskLinkFolder;
        }

        /// <summary>
        /// ライセンスライブラリのフォルダのパスを SymeDor のインストール情報(ActivatorPath)から返します。
        /// </summary>
        /// <returns>フォルダのパス。ない場合は null</returns>
        public static string GetActivatorPath()
        {
            foreach (string dwKey in DWKeys)
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(dwKey, false))
                {
                    // A non-string value such as a DWORD becomes null through the cast. Null and
                    // empty paths both fall through to the next key.
                    string path = key == null ? null : key.GetValue("ActivatorPath") as string;
                    if (!string.IsNullOrEmpty(path))
                    {
                        return path;
                    }
                }
            }
            return null;
        }

        /// <summary>上位2Byteを返します。</summary>
        public static int HiWord(int value)
        {
            // For 0x12345678 this gives 0x1234. The mask clears the sign bits that >> copies down
            // for negatives, so -1 gives 0xFFFF.
            return (value >> 16) & 0xFFFF;
        }

        /// <summary>下位2Byteを返します。</summary>
        public static int LoWord(int value)
        {
            // For 0x12345678 this gives 0x5678.
            return value & 0xFFFF;
        }

        /// <summary>
        /// 文字列に制御文字が含まれるかを調べます。
        /// </summary>
        public static bool IsControlCharInString(string text)
        {
            // Null and empty strings both return false.
            return text != null && text.Any(char.IsControl);
        }

        /// <summary>
        /// 文字列から制御文字を取り除きます。
        /// </summary>
        public static string DeleteControlCharInString(string text)
        {
            // Null passes through unchanged. For example, "a\tb\r\n" becomes "ab".
            return text == null ? null : new string(text.Where(c => !char.IsControl(c)).ToArray());
        }
    }
}
