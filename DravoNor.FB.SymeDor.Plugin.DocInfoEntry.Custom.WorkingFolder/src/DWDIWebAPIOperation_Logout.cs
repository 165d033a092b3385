/*
 * Handles logout: removes the URL info's cabinet ID from the logged-in cabinet list, then has the
 * Web API server log out.
 */
namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
  using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources;

  /// <summary>
  /// WebAPIを使用した、ログアウトの処理を行うクラスです。
  /// </summary>
  public class DWDIWebAPIOperation_Logout : DWDIWebAPIOperation
  {
    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="info">URL情報保持オブジェクト</param>
    public DWDIWebAPIOperation_Logout(DWDIUrlInfo info) : base(info)
    { }

    /// <summary>
    /// 機能固有の処理を行います。
    /// </summary>
    protected override void DoWork()
    {
      // ログイン済みキャビネットのリストから削除します。
      DeleteLoginedCabinet(this.UrlInfo.CabinetID);

      // The cabinet is removed from the list before this call, so it is already gone even if
      // Logout throws.
      WebapiServer.Logout(this.CheckInfo, WebapiOptions);
    }
  }
}
