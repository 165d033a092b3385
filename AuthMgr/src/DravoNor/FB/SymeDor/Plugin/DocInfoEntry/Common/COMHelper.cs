using System;
using Microsoft.Win32;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Common
{
	/// <summary>
	/// Registration of a class served by this executable: regasm writes an in-process entry, a
	/// local server is started through LocalServer32 instead.
	/// </summary>
	internal static class COMHelper
	{
		public static void RegasmRegisterLocalServer(Type t)
		{
			using (RegistryKey clsid = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + t.GUID.ToString("B")))
			{
				clsid.DeleteSubKeyTree("InprocServer32", false);
				using (RegistryKey server = clsid.CreateSubKey("LocalServer32"))
				{
					server.SetValue(string.Empty, t.Assembly.Location);
				}
			}
		}

		public static void RegasmUnregisterLocalServer(Type t)
		{
			Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + t.GUID.ToString("B"), false);
		}
	}
}
