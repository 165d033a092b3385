/*
 * Result codes that sign-in and token calls return: Success is zero, and every failure is a
 * negative int.
 */
using System;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Authorize
{
    /// <summary>
    /// Results of sign-in and token calls, returned to the client as HRESULTs.
    /// </summary>
    enum AuthorizationError
    {
        Success = 0,
        /// <summary>
        /// unchecked lets a hex constant above int.MaxValue wrap into int; without it the cast
        /// would not compile.
        /// </summary>
        InvalidRequest = unchecked((int)0x8004B001),
        Cancel = unchecked((int)0x8004B002),
        LoginProcessing = unchecked((int)0x8004B003),
        InvalidGrant = unchecked((int)0x8004B008),
        UnauthorizedClient = unchecked((int)0x8004B009),
        AccessDenied = unchecked((int)0x8004B010),
        NullReference = unchecked((int)0x8004B011),
        ObjectDisposed = unchecked((int)0x8004B012),
        WebView2RuntimeNotFound = unchecked((int)0x8004B015),
        /// <summary>
        /// Authorization.ToError returns this for any exception it does not map to a named code.
        /// </summary>
        Unexpected = unchecked((int)0x8000FFFF),
    }
}
