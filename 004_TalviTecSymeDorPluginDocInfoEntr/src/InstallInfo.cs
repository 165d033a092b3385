using System;
using Microsoft.Win32;

namespace TalviTec.SymeDor.Plugin
{
    /// <summary>
    /// 製品のインストール情報(HKEY_LOCAL_MACHINE の製品キーから読みます)
    /// </summary>
    internal class InstallInfo
    {
        /// <summary>サブスクリプション版の ProductType (SUB, NEW_SUB)</summary>
        private static readonly int[] SubscriptionTypes = { 2, 3 };

        /// <summary>インストールパス。インストールされていない場合は空文字列</summary>
        public string InstallPath { get; private set; }

        /// <summary>サブスクリプション版としてインストールされているか</summary>
        public bool IsSubscribed { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="regKey">製品キー(例: SOFTWARE\DRAVONOR\MPM3)</param>
        public InstallInfo(string regKey)
        {
            this.InstallPath = string.Empty;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(regKey, false))
            {
                if (key == null)
                {
                    return;
                }
                this.InstallPath = key.GetValue("InstallPath") as string ?? string.Empty;
                object productType = key.GetValue("ProductType");
                this.IsSubscribed = productType is int && Array.IndexOf(SubscriptionTypes, (int)productType) >= 0;
            }
        }
    }
}
