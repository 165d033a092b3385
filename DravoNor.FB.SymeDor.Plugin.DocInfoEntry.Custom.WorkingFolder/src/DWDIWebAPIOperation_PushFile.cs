/*
 * Uploads one file into the folder described by its DWDIUrlInfo, attaches evidence fields when
 * that folder has IsEfsmPublicDrawer set, and keeps the uploaded document's ID in TargetURI. The
 * base class runs DoWork and maps failures through GetErrorForHResult, which falls back to an
 * upload-failure message.
 */
using System.Globalization;
using System.IO;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
  /// <summary>
  /// WebAPIを使用した、ファイルアップロードの処理を行うクラスです。
  /// </summary>
  public class DWDIWebAPIOperation_PushFile : DWDIWebAPIOperation
  {
    private readonly string filePath;
    private readonly bool isDeleteFlg;
    private readonly EfsmFileEvidenceInfoObject evidence;

    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="info">アップロード先フォルダのURL情報</param>
    /// <param name="filePath">アップロードするファイル</param>
    /// <param name="isDeleteFlg">成功時にファイルを削除するかどうか</param>
    /// <param name="evidence">証跡情報(証跡ドロアの場合に送信)</param>
    public DWDIWebAPIOperation_PushFile(DWDIUrlInfo info, string filePath, bool isDeleteFlg, EfsmFileEvidenceInfoObject evidence) : base(info)
    {
      this.filePath = filePath;
      this.isDeleteFlg = isDeleteFlg;
      this.evidence = evidence;
    }

    /// <summary>
    /// アップロードしたドキュメントのオブジェクトIDです。
    /// </summary>
    public string TargetURI { get; private set; }

    /// <summary>
    /// 機能固有の処理を行います。
    /// </summary>
    protected override void DoWork()
    {
      FileProperty property = new FileProperty();
      // Only the file name is sent as the document name; the full path goes to UploadFile
      // separately.
      property.name = Path.GetFileName(this.filePath);
      // The rename duplication mode is sent as its enum name.
      property.saveBehavior = DuplicationMode.rename.ToString();
      // Evidence is attached only when the target has IsEfsmPublicDrawer set and evidence was
      // given; otherwise these properties stay unset.
      if (this.UrlInfo.IsEfsmPublicDrawer && this.evidence != null)
      {
        property.transactionAmount = this.evidence.transactionAmount;
        property.transactionDate = this.evidence.transactionDate;
        property.customer = this.evidence.customer;
        property.ledgerNumber = this.evidence.ledgerNumber;
        property.ledgerType = this.evidence.ledgerType;
        property.ledgerRemarks = this.evidence.ledgerRemarks;
      }

      // 中断はTransferFile経由で通知されるため、進捗イベントとして自身を登録します。
      WebapiServer.AddProgressEvent(this);
      string targetUri;
      // isDeleteFlg is handed to UploadFile, so any deletion of the local file happens there.
      WebapiServer.UploadFile(this.CheckInfo, WebapiOptions, this.UrlInfo.FolderID, property, this.filePath, this.isDeleteFlg, out targetUri);
      this.TargetURI = targetUri;
    }

    /// <summary>
    /// HRESULTからエラーを決定します。
    /// </summary>
    /// <param name="hResult">HRESULTです。</param>
    /// <returns>エラー文字列</returns>
    protected override string GetErrorForHResult(int hResult)
    {
      // 基底クラスが対応するコード(タイムアウト、ネットワーク)はその文言を、それ以外はアップロードの失敗として表示します。
      string error = base.GetErrorForHResult(hResult);
      if (error.Length > 0)
      {
        return error;
      }
      // Same fallback as folder creation: hResult appears as eight hex digits in the
      // upload-failure message.
      return string.Format(CultureInfo.InvariantCulture, DWDIWFResource.ErrorUploadFile, hResult);
    }
  }
}
