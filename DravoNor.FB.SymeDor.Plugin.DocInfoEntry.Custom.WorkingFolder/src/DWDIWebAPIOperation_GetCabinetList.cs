/*
 * Fetches the cabinet list and turns each cabinet into a root node for the destination tree.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
  /// <summary>
  /// WebAPIを使用した、キャビネット一覧取得の処理を行うクラスです。
  /// キャビネットが決まる前に使うため、認証情報そのもの(AuthInfo)で問い合わせます。
  /// </summary>
  public class DWDIWebAPIOperation_GetCabinetList : DWDIWebAPIOperation
  {
    /// <summary>
    /// Null until DoWork assigns it.
    /// </summary>
    private CabinetItem[] cabinets;

    /// <summary>
    /// 機能固有の処理を行います。
    /// </summary>
    protected override void DoWork()
    {
      WebapiServer.GetCabinetList(AuthInfo, WebapiOptions, out this.cabinets);
    }

    /// <summary>
    /// 取得したキャビネットのツリーノードを返します。Tagにキャビネット直下を示す DWDIUrlInfo を持ちます。
    /// </summary>
    public List<TreeNode> GetCabinetNodes()
    {
      List<TreeNode> nodes = new List<TreeNode>();
      if (this.cabinets == null)
      {
        // Before DoWork, or if DoWork produced nothing, the result is an empty list rather than
        // null.
        return nodes;
      }
      foreach (CabinetItem cabinet in this.cabinets)
      {
        // Cabinets are always marked ReadOnly with the Cabinet type, so they can be expanded but
        // never chosen as a destination.
        nodes.Add(DWDIWebAPIOperation_GetObjectList.CreateNode(cabinet.cabinetName, DWDITreeNodeKeyType.Cabinet, cabinet.cabinetId,
          cabinet.cabinetURL, DWDITreeNodeAccessPermissionFlag.ReadOnly, new DWDIUrlInfo(cabinet.cabinetURL, string.Empty, string.Empty, false)));
      }
      return nodes;
    }
  }
}
