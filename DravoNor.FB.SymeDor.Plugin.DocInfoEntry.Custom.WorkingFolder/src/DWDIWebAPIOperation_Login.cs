/*
 * Handles login through the Web API. DoWork records the URL info's cabinet ID in the logged-in
 * cabinet list. GetErrorForHResult turns a failing HRESULT into a message, using the base class's
 * mapping first and the login-specific codes only after it.
 */
namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
  using System.Globalization;
  using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources;

  /// <summary>
  /// WebAPIを使用した、ログインの処理を行うクラスです。
  /// </summary>
  public class DWDIWebAPIOperation_Login : DWDIWebAPIOperation
  {
    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="info">URL情報保持オブジェクト</param>
    public DWDIWebAPIOperation_Login(DWDIUrlInfo info) : base(info)
    { }

    /// <summary>
    /// 機能固有の処理を行います。
    /// </summary>
    protected override void DoWork()
    {
      // ログイン済みキャビネットのリストに追加します。
      AddLoginedCabinet(this.UrlInfo.CabinetID);
    }

    /// <summary>
    /// HRESULTからエラーを決定します。
    /// </summary>
    /// <param name="hResult">HRESULTです。</param>
    /// <returns>エラー文字列</returns>
    protected override string GetErrorForHResult(int hResult)
    {
      // A non-empty base result wins, so codes the base class already maps never reach the
      // login-specific cases below.
      string error = base.GetErrorForHResult(hResult);
      if (error.Length > 0)
      {
        return error;
      }

      // Codes that share a message are stacked as fall-through case labels, so adding a code to a
      // group needs only another label.
      switch (hResult)
      {
        case -2147176447:
        case -2147176440:
        case -2147176439:
        case -2147176432:
        case -2147176431:
        case -2147176430:
          return DWDIWFResource.ErrorAuth;
        case -2147024831:
        case -2146951149:
          return DWDIWFResource.ErrorLoginNotAccess;
        case -2147024893:
        case -2146951166:
        case -2146951136:
          return DWDIWFResource.ErrorNoUseableCabinet;
        case -2146951146:
          return DWDIWFResource.ErrorServerBusy;
        case -2147024891:
          return DWDIWFResource.ErrorConnectFail;
        case -2146951143:
          return DWDIWFResource.ErrorServerNumExceeded;
        case -2147023570:
        case -2146951145:
        case -2146951144:
          return DWDIWFResource.ErrorLoginUnfairUser;
        case -2146951167:
          // Unlike the fixed messages, this message gets hResult as a format argument, formatted
          // with InvariantCulture so the number does not vary by locale.
          return string.Format(CultureInfo.InvariantCulture, DWDIWFResource.ErrorFolderExpandedIsUnexpected, hResult);
        case -2147176427:
          return DWDIWFResource.ErrorWebView2RunTimeNotFound;
        default:
          // Any code not listed here, including one the base class left unmapped, gets the generic
          // login-failure message with the code inserted.
          return string.Format(CultureInfo.InvariantCulture, DWDIWFResource.ErrorLoginFailed, hResult);
      }
    }
  }
}
