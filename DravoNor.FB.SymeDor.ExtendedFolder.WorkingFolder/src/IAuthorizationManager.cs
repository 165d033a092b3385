using System;
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder
{
  /// <summary>
  /// The interface AuthMgr's AuthorizationManager serves: sign-in, tokens and the signed-in user.
  /// Dual, so the class factory hands the same pointer for IDispatch and IUnknown.
  /// </summary>
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [Guid("EB5378F9-9D93-45A1-A9A7-B577CB6809C9")]
  [ComVisible(true)]
  public interface IAuthorizationManager
  {
    [DispId(1)]
    bool AuthorizationInfoSaved { get; }

    [DispId(2)]
    bool AutoLogin { get; }

    [DispId(3)]
    void Initialization(string logPath, int logThreshold);

    [DispId(4)]
    int Login(int hwnd, bool keepLoginFlag);

    [DispId(5)]
    void Logout();

    [DispId(6)]
    string GetAccessToken(bool updateAccessTokenWichCurrentRefreshToken = false);

    [DispId(7)]
    void ClearAuthorizationInfo();

    [DispId(8)]
    int GetSPFUserInfo(out string id, out string name);

    [DispId(9)]
    int GetAuthType();
  }
}
