/*
 * Wraps a raw window handle as an IWin32Window so it can be passed where an owner window is
 * required.
 */
using System;
using System.Windows.Forms;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    class NativeWindow : IWin32Window
    {        
        public NativeWindow(IntPtr pParent)
        {
            handle = pParent;
        }

        public virtual IntPtr Handle
        {
            get { return this.handle; }
        }

        IntPtr handle;
    }
}
