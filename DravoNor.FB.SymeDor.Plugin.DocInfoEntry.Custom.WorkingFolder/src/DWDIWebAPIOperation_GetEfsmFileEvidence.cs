/*
 * Fetches the evidence settings with the base class's check information and keeps them for
 * GetEsip; it has no other state.
 */
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
  /// <summary>
  /// WebAPIを使用した、証跡設定取得の処理を行うクラスです。
  /// </summary>
  public class DWDIWebAPIOperation_GetEfsmFileEvidence : DWDIWebAPIOperation
  {
    private EvidenceSettingInfoProperty[] esip;

    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="info">URL情報保持オブジェクト</param>
    public DWDIWebAPIOperation_GetEfsmFileEvidence(DWDIUrlInfo info) : base(info)
    { }

    /// <summary>
    /// 取得した証跡設定です(取得前はnull)。
    /// </summary>
    public EvidenceSettingInfoProperty[] GetEsip()
    {
      return this.esip;
    }

    /// <summary>
    /// 機能固有の処理を行います。
    /// </summary>
    protected override void DoWork()
    {
      // The array is filled through the out parameter; GetEsip returns whatever this leaves,
      // including null.
      WebapiServer.GetEfsmFileEvidenceSettingInfo(this.CheckInfo, WebapiOptions, out this.esip);
    }
  }
}
