/*
 * Looks up a process by name and keeps its main window handle as an IWin32Window, so it can be
 * passed as an owner to Windows Forms calls. No match or an error leaves IntPtr.Zero.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch.Common
{
    /// <summary>
    /// SymeDorのウィンドウハンドルを保持するクラス
    /// </summary>
    internal class WindowHandleWrapper : IWin32Window
    {
        /// <summary>
        /// SymeDorのウィンドウハンドル
        /// </summary>
        public System.IntPtr Handle { get; private set; }

        /// <summary>
        /// プロセス名からウィンドウハンドルを取得する
        /// </summary>
        /// <param name="processName">SymeDorのプロセス名</param>
        public WindowHandleWrapper(string processName)
        {
            try
            {
                // Each match overwrites Handle, so when several processes share the name, the last
                // one enumerated wins.
                foreach (var process in Process.GetProcessesByName(processName))
                {
                    this.Handle = process.MainWindowHandle;
                }
            }
            catch
            {
                // エラーが発生した場合はハンドルを空にする
                this.Handle = System.IntPtr.Zero;
            }
        }
    }
}
