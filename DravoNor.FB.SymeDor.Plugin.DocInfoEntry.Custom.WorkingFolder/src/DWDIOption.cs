using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    /// <summary>
    /// Helpers shared by the plug-in's operations.
    /// </summary>
    public static class DWDIOption
    {
        /// <summary>
        /// Throws the exception of a failure HRESULT; success codes return.
        /// </summary>
        public static void ThrowExceptionForHResult(int hResult)
        {
            if (hResult < 0)
            {
                throw new COMException(string.Empty, hResult);
            }
        }
    }
}
