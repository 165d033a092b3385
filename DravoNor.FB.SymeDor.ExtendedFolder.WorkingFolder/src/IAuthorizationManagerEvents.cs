/*
 * A COM-visible IDispatch event interface with two parameterless callbacks, plus a
 * sequential-layout struct of two strings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder
{
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  [Guid("DBA71992-A14E-405E-B7D7-B676A064660E")]
  [ComVisible(true)]
  public interface IAuthorizationManagerEvents
  {
    /// <summary>
    /// Late-bound callers invoke these methods by their dispatch IDs, so renumbering them breaks
    /// those callers.
    /// </summary>
    [DispId(1)]
    void LoginWindowShowing();

    [DispId(2)]
    void LoginWindowClosed();
  }
  
  [StructLayout(LayoutKind.Sequential)]
  public struct SPFUserInfo
  {
    public string Id;
    public string Name;
  }
}
