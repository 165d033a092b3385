/*
 * Exposes the main window handle of a process found by name as an IWin32Window, for use as a
 * dialog owner.
 */
using System;
using System.Diagnostics;

using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Common
{
    internal class WindowHandleWrapper : IWin32Window
    {
        public IntPtr Handle { get; private set; }

        public WindowHandleWrapper(string processName)
        {
            try
            {
                // With several matches the last process enumerated wins; with none, Handle stays
                // zero.
                foreach (Process process in Process.GetProcessesByName(processName))
                {
                    this.Handle = process.MainWindowHandle;
                }
            }
            catch
            {
                this.Handle = IntPtr.Zero;
            }
        }
    }
}
