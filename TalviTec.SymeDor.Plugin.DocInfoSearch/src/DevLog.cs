/*
 * Writes error, warning and info trace messages through Common.Logger under one fixed source name,
 * but only when a Trace value in the local-machine registry is a positive integer. Each Write
 * method checks that switch first and returns silently when it is off. The Raw variants log only
 * the module name and text. The others also log the caller's file name, member and line, which the
 * compiler fills in at each call site.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// Description of DevLog.
    /// </summary>
    internal class DevLog
    {
        // デバック出力元アプリケイション名
        private static string OUTPUT_FORM = "DocInfoSearch";

        // モジュール名（付加情報取得サーチ出力用）
        public static string ModMainForm = "MainForm";
        /// <summary>
        /// Callers pass these module tags as moduleName, where they only label the first column of
        /// each message.
        /// </summary>
        public static string ModFuncMgr = "CFuncMgr";
        public static string ModDocCont = "CDocCont";
        public static string ModSetting = "CSetting";
        public static string ModSetInfo = "CSetInfo";
        public static string ModFileCtrl = "CFileCtrl";
        public static string ModCSV = "CCsv";
        public static string ModLogger = "CLogger";

        /// <summary>
        /// デバックログ出力可能かどうか
        /// </summary>
        /// <returns></returns>
        private static bool IsWriteTrace()
        {
            // レジストリより読み込む
            bool bWritable = false;

            // Any failure here, such as a missing key or a Trace value that is not numeric, leaves
            // tracing off instead of reaching the caller.
            try
            {
                // OpenSubKey returns null when the key is absent, so GetValue then throws and the
                // catch below returns false. The key is opened and disposed on every log call, so
                // a change to the switch takes effect on the next message.
                using (RegistryKey myKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\DRAVONOR\\SymeDor Document Information Entry"))
                {
                    // サブキーの情報か無いかチェック
                    var val = myKey.GetValue("Trace");
                    // Convert.ToInt32 accepts a DWORD or a numeric string: Trace = 1 enables
                    // output, while 0 or a negative number keeps it off.
                    if (val != null)
                    {
                        // デバックログ出力可情報数値化
                        Int32 val_num = Convert.ToInt32(val);
                        // 0より大きければ出力可能
                        if (val_num > 0)
                        {
                            bWritable = true;
                        }
                    }
                }
            }
            catch
            {
                bWritable = false;
            }

            return bWritable;
        }

        /// <summary>
        /// エラーログ出力
        /// </summary>
        /// <param name="moduleName"></param>
        public static void WriteErrRaw(string moduleName, string str )
        {
            // デバックログ出力可能かどうか
            if (!IsWriteTrace())
            {
                return;
            }

            // {0,-10} pads the module name on the right to ten characters, so "CCsv" is followed
            // by six spaces and the columns line up. Longer names are not cut.
            string message = string.Format("{0,-10}, {1}", moduleName, str);
            Common.Logger.ErrTrace(OUTPUT_FORM, message);
        }

        /// <summary>
        /// 警告ログ出力
        /// </summary>
        /// <param name="moduleName"></param>
        public static void WriteWarnRaw(string moduleName, string str )
        {
            // デバックログ出力可能かどうか
            if (!IsWriteTrace())
            {
                return;
            }

            string message = string.Format("{0,-10}, {1}", moduleName, str);
            Common.Logger.WarnTrace(OUTPUT_FORM, message);
        }

        /// <summary>
        /// InfoLog出力
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="str"></param>
        public static void WriteInfoRaw(string moduleName, string str)
        {
            // デバックログ出力可能かどうか
            if (!IsWriteTrace())
            {
                return;
            }

            string message = string.Format("{0,-10}, {1}", moduleName, str);
            Common.Logger.InfoTrace(OUTPUT_FORM, message);
        }

        /// <summary>
        /// エラーログ出力
        /// </summary>
        /// <param name="moduleName"></param>
        public static void WriteErr(string moduleName, string str,
                                    [System.Runtime.CompilerServices.CallerFilePath] string file = "",
                                    [System.Runtime.CompilerServices.CallerMemberName] string member = "",
                                    [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            // デバックログ出力可能かどうか
            if (!IsWriteTrace())
            {
                return;
            }

            var message = string.Format("{0,-10}, {1,-22}, {2,-20}, {3,4}, {4}", moduleName, System.IO.Path.GetFileName(file), member, line, str);
            Common.Logger.ErrTrace(OUTPUT_FORM, message);
        }

        /// <summary>
        /// 警告ログ出力
        /// </summary>
        /// <param name="moduleName"></param>
        public static void WriteWarn(string moduleName, string str,
                                    [System.Runtime.CompilerServices.CallerFilePath] string file = "",
                                    [System.Runtime.CompilerServices.CallerMemberName] string member = "",
                                    [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            // デバックログ出力可能かどうか
            if (!IsWriteTrace())
            {
                return;
            }

            var message = string.Format("{0,-10}, {1,-22}, {2,-20}, {3,4}, {4}", moduleName, System.IO.Path.GetFileName(file), member, line, str);
            Common.Logger.WarnTrace(OUTPUT_FORM, message);
        }

        /// <summary>
        /// InfoLog出力
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="str"></param>
        public static void WriteInfo(string moduleName, string str,
                                    [System.Runtime.CompilerServices.CallerFilePath] string file = "",
                                    [System.Runtime.CompilerServices.CallerMemberName] string member = "",
                                    [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            // デバックログ出力可能かどうか
            if (!IsWriteTrace())
            {
                return;
            }

            var message = string.Format("{0,-10}, {1,-22}, {2,-20}, {3,4}, {4}", moduleName, System.IO.Path.GetFileName(file), member, line, str);
            Common.Logger.InfoTrace(OUTPUT_FORM, message);
        }
    }
}
