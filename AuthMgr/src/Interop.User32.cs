/*
 * Declares the Win32 struct, constant and P/Invoke entry points that the COM server uses to run
 * its own message loop and to stop it by posting WM_QUIT.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout stores X then Y as two 32-bit ints, matching the Win32 POINT structure.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct POINT
{
	public int X;
	public int Y;

	public POINT(int x, int y)
	{
		this.X = x;
		this.Y = y;
	}
}

class NativeMethod
{
	#region 定数.

	/// <summary>
	/// When GetMessage retrieves this message it returns false, so posting it ends the server's
	/// loop.
	/// </summary>
	internal const Int32 WM_QUIT = 0x12;

	#endregion 定数.

	#region NativeMethods.

	[DllImport("kernel32.dll")]
	internal static extern uint GetCurrentThreadId();

	[DllImport("user32.dll")]
	internal static extern bool GetMessage(out MSG lpMsg, IntPtr hWnd,
		UInt32 wMsgFilterMin, UInt32 wMsgFilterMax);

	[DllImport("user32.dll")]
	internal static extern bool TranslateMessage([In] ref MSG lpMsg);

	[DllImport("user32.dll")]
	internal static extern IntPtr DispatchMessage([In] ref MSG lpMsg);

	[DllImport("user32.dll")]
	internal static extern bool PostThreadMessage(uint idThread, uint Msg,
		UIntPtr wParam, IntPtr lParam);

	[DllImport("Kernel32.dll")]
	internal static extern IntPtr LoadLibrary(string lpFileName);

	[DllImport("Kernel32.dll")]
	internal static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

	[DllImport("Kernel32.dll")]
	internal static extern Boolean FreeLibrary(IntPtr hLibModule);

	#endregion NativeMethods.
}
