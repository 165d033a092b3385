/*
 * Reads a product's install path once, in the constructor, from a named subkey under
 * HKEY_LOCAL_MACHINE and exposes it read-only.
 */
using Microsoft.Win32;

namespace TalviTec.SymeDor.Plugin
{
    /// <summary>
    /// 製品のインストール情報(HKEY_LOCAL_MACHINE の製品キーから読みます)
    /// </summary>
    internal class InstallInfo
    {
        /// <summary>インストールパス。インストールされていない場合は空文字列</summary>
        public string InstallPath { get; private set; }

        /// <summary>
        /// サブスクリプション版としてインストールされているか。
        /// サブスクリプションのサービスはここに無いため、レジストリの値にかかわらず常に false (未契約) です。
        /// </summary>
        public bool IsSubscribed
        {
            get { return false; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="regKey">製品キー(例: SOFTWARE\DRAVONOR\MPM3)</param>
        public InstallInfo(string regKey)
        {
            // Set before the lookup so the early return on a missing key still leaves an empty
            // string rather than null.
            this.InstallPath = string.Empty;
            // Opened read-only; the using block releases the handle.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(regKey, false))
            {
                if (key == null)
                {
                    return;
                }
                // A value that is absent or not a string becomes an empty string.
                this.InstallPath = key.GetValue("InstallPath") as string ?? string.Empty;
            }
        }
    }
}
