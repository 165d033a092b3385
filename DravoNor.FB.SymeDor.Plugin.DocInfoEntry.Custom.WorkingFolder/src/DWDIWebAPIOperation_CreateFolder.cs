/*
 * Creates a folder with the given name inside the folder described by its DWDIUrlInfo, and exposes
 * the new folder's ID once the base class has run DoWork; error text falls back to a create-folder
 * message.
 */
using System.Globalization;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
  /// <summary>
  /// WebAPIを使用した、フォルダ作成の処理を行うクラスです。
  /// </summary>
  public class DWDIWebAPIOperation_CreateFolder : DWDIWebAPIOperation
  {
    private readonly string folderName;

    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="info">親フォルダのURL情報</param>
    /// <param name="folderName">作成するフォルダ名</param>
    public DWDIWebAPIOperation_CreateFolder(DWDIUrlInfo info, string folderName) : base(info)
    {
      this.folderName = folderName;
    }

    /// <summary>
    /// 作成したフォルダのオブジェクトIDです。
    /// </summary>
    public string FolderID { get; private set; }

    /// <summary>
    /// 機能固有の処理を行います。
    /// </summary>
    protected override void DoWork()
    {
      string folderId;
      // FolderID stays null until this call returns the new ID.
      WebapiServer.CreateFolder(this.CheckInfo, WebapiOptions, this.UrlInfo.FolderID, this.folderName, out folderId);
      this.FolderID = folderId;
    }

    /// <summary>
    /// HRESULTからエラーを決定します。
    /// </summary>
    /// <param name="hResult">HRESULTです。</param>
    /// <returns>エラー文字列</returns>
    protected override string GetErrorForHResult(int hResult)
    {
      // 基底クラスが対応するコード(タイムアウト、ネットワーク)はその文言を、それ以外はフォルダー作成の失敗として表示します。
      string error = base.GetErrorForHResult(hResult);
      // The base returns an empty string for codes it has no message for.
      if (error.Length > 0)
      {
        return error;
      }
      // The format renders hResult as eight hex digits, e.g. -1 as FFFFFFFF.
      return string.Format(CultureInfo.InvariantCulture, DWDIWFResource.ErrorCreateFolder, hResult);
    }
  }
}
