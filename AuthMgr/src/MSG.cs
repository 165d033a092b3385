using System;
using System.Runtime.InteropServices;

/// <summary>
/// A thread message as GetMessage fills it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct MSG
{
	public IntPtr hwnd;
	public uint message;
	public UIntPtr wParam;
	public IntPtr lParam;
	public uint time;
	public POINT pt;
}
