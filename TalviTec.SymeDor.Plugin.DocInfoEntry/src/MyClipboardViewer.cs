/*
 * Watches the Windows clipboard for a form and raises ClipboardHandler with the clipboard image
 * when that image comes with one of two private formats. The constructor hooks the form's handle
 * events. When the handle is created, the form's window is subclassed and joined to the clipboard
 * viewer chain. When it is destroyed, the window leaves the chain and is released, and WndProc
 * handles chain messages in between.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// クリップボードに付加的な情報が含まれているかのチェックを行う
    /// </summary>
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]//フルトラスト属性を設定
    internal class MyClipboardViewer : NativeWindow
    {
        private const int WM_DRAWCLIPBOARD = 0x308;
        private const int WM_CHANGECBCHAIN = 0x030D;

        public event cbEventHandler ClipboardHandler;

        /// <summary>
        /// Next window in the clipboard viewer chain, as returned by SetClipboardViewer; zero means
        /// this window is last, so nothing is forwarded.
        /// </summary>
        private IntPtr nextHandle;
        private Form parent;

        private const string SYMEDOR_CLIPFORMAT = "SymeDor2.0DIB";
        private const string DWDI_CLIPFORMAT = "DWDI1.0DIB";

        [DllImport("user32", EntryPoint = "SetClipboardViewer")]
        public static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);

        [DllImport("user32", EntryPoint = "ChangeClipboardChain")]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

        [DllImport("user32", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        public MyClipboardViewer(Form f)
        {
            f.HandleCreated += new EventHandler(OnHandleCreated);
            f.HandleDestroyed += new EventHandler(OnHandleDestroyed);
            parent = f;
        }

        internal void OnHandleCreated(object sender, EventArgs e)
        {
            AssignHandle(((Form)sender).Handle);
            nextHandle = SetClipboardViewer(this.Handle);
        }

        internal void OnHandleDestroyed(object sender, EventArgs e)
        {
            // Leaving the chain has to come before ReleaseHandle, while this.Handle still refers
            // to the form's window.
            ChangeClipboardChain(this.Handle, nextHandle);
            ReleaseHandle();
        }

        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case WM_DRAWCLIPBOARD:
                    // The event fires only when an image and at least one of the two private
                    // formats are both present; a plain image is ignored.
                    if (Clipboard.ContainsImage())
                    {
                        if (Clipboard.ContainsData(SYMEDOR_CLIPFORMAT) || Clipboard.ContainsData(DWDI_CLIPFORMAT))
                        {
                            if (ClipboardHandler != null)
                            {
                                ClipboardHandler(this, new ClipboardEventArgs(Clipboard.GetImage()));
                            }
                        }
                    }

                    // Every viewer must pass WM_DRAWCLIPBOARD on, or windows later in the chain
                    // stop seeing clipboard changes.
                    if ((int)nextHandle != 0)
                        SendMessage(nextHandle, msg.Msg, msg.WParam, msg.LParam);
                    break;

                case WM_CHANGECBCHAIN:
                    // WParam is the window leaving the chain and LParam its successor; if the
                    // leaving window is our next one we link past it, otherwise the notice is
                    // passed along.
                    if (msg.WParam == nextHandle)
                        nextHandle = msg.LParam;
                    else if ((int)nextHandle != 0)
                        SendMessage(nextHandle, msg.Msg, msg.WParam, msg.LParam);
                    break;
            }
            base.WndProc(ref msg);
        }

    }
}
