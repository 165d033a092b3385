using System;
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry
{
	/// <summary>
	/// The ole32 calls that register the class factory of this local server.
	/// </summary>
	internal static class COMNative
	{
		[DllImport("ole32.dll")]
		internal static extern int CoRegisterClassObject(ref Guid rclsid,
			[MarshalAs(UnmanagedType.Interface)] IClassFactory pUnk,
			CLSCTX dwClsContext, REGCLS flags, out uint lpdwRegister);

		[DllImport("ole32.dll")]
		internal static extern int CoResumeClassObjects();

		[DllImport("ole32.dll")]
		internal static extern int CoRevokeClassObject(uint dwRegister);
	}

	[Flags]
	internal enum CLSCTX : uint
	{
		LOCAL_SERVER = 0x4,
	}

	[Flags]
	internal enum REGCLS : uint
	{
		MULTIPLEUSE = 1,
		SUSPENDED = 4,
	}

	/// <summary>
	/// The COM class factory interface.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("00000001-0000-0000-C000-000000000046")]
	internal interface IClassFactory
	{
		[PreserveSig]
		int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

		[PreserveSig]
		int LockServer(bool fLock);
	}
}
