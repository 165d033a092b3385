/*
 * Implements the COM class factory that the server registers for AuthorizationManager, plus a base
 * class that ties each managed object's lifetime to the server's lock count. CreateInstance builds
 * one AuthorizationManager on the first request, caches its IAuthorizationManager pointer, and
 * gives every later request an AddRef'd copy of that same pointer.
 */
using System;
using System.Runtime.InteropServices;
using DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder;


namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry
{
    internal class AuthMgrObjectClassFactory : IClassFactory
    {
        #region IClassFactory メンバ

        private IntPtr m_ppvObject = IntPtr.Zero;

		public int CreateInstance(
			IntPtr pUnkOuter,
			ref Guid riid,
			out IntPtr ppvObject)
        {
           ppvObject = IntPtr.Zero;
           // A non-null outer unknown means the caller asked for aggregation, which is refused.
           if (pUnkOuter != IntPtr.Zero)
               Marshal.ThrowExceptionForHR(unchecked((int)0x80040110/*CLASS_E_NOAGGREGATION*/));

		   // Only the class GUID, IDispatch or IUnknown are accepted, and each gets the same
		   // IAuthorizationManager pointer.
		   if ((riid == new Guid(AuthorizationManager.ClassId))
				|| (riid == new Guid("00020400-0000-0000-C000-000000000046")) /*IID_IDispatch*/
				|| (riid == new Guid("00000000-0000-0000-C000-000000000046")) /*IID_IUnknown*/)
           {
				if ( m_ppvObject == IntPtr.Zero )
				{	// 作っていなければ新規作成
				    AuthorizationManager authMgr = new AuthorizationManager();
					m_ppvObject = Marshal.GetComInterfaceForObject(authMgr, typeof(IAuthorizationManager));
				}
                Marshal.AddRef(m_ppvObject);
                ppvObject = m_ppvObject;
           }
           else
               Marshal.ThrowExceptionForHR(unchecked((int)0x80004002/*E_NOINTERFACE*/));

            return 0;   // OK
        }

        /// <summary>
        /// Returns success without changing the server lock count.
        /// </summary>
        public int LockServer(bool fLock)
        {
            return 0;   // OK
        }

		#endregion
	}

	[ComVisible(false)]
	public class ReferenceCountedObject
	{
		/// <summary>
		/// Construction raises the server lock count and finalization lowers it; reaching zero
		/// posts the quit message that ends the server's loop.
		/// </summary>
		public ReferenceCountedObject() { AuthMgrExeCOMServer.Instance.Lock(); }
		~ReferenceCountedObject() { AuthMgrExeCOMServer.Instance.Unlock(); }
	}
}
