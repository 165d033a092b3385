/*
 * Fetches the children of one object and turns the drawers and folders among them into tree nodes
 * for the destination tree. DoWork stores the raw list, and GetObjectNodes maps it through
 * GetNodeType and CreateNode. Each child node gets a DWDIUrlInfo built from the parent's server
 * and cabinet, so that expanding it can create the next operation.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
  /// <summary>
  /// WebAPIを使用した、フォルダ一覧取得の処理を行うクラスです。
  /// 空のオブジェクトIDはキャビネット直下のドロアを取得します。
  /// </summary>
  public class DWDIWebAPIOperation_GetObjectList : DWDIWebAPIOperation
  {
    private readonly string objectId;
    private ObjectNode[] objectList;

    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="info">URL情報保持オブジェクト</param>
    /// <param name="objectId">一覧を取得するオブジェクトのID</param>
    public DWDIWebAPIOperation_GetObjectList(DWDIUrlInfo info, string objectId) : base(info)
    {
      this.objectId = objectId;
    }

    /// <summary>
    /// 機能固有の処理を行います。
    /// </summary>
    protected override void DoWork()
    {
      WebapiServer.GetObjectList2(this.CheckInfo, WebapiOptions, this.objectId, out this.objectList, true, false);
    }

    /// <summary>
    /// 取得したドロア・フォルダのツリーノードを返します。Tagにそのノードの DWDIUrlInfo を持ちます。
    /// </summary>
    public List<TreeNode> GetObjectNodes()
    {
      List<TreeNode> nodes = new List<TreeNode>();
      // Empty list before DoWork, or when nothing was returned.
      if (this.objectList == null)
      {
        return nodes;
      }
      foreach (ObjectNode objectNode in this.objectList)
      {
        string type = GetNodeType(objectNode);
        if (type == DWDITreeNodeKeyType.Nothing)
        {
          // Object types that GetNodeType does not recognise are dropped.
          continue;
        }
        // The flag is inherited: once a drawer is EFSM, every node fetched beneath it is flagged
        // too.
        bool isEfsm = type == DWDITreeNodeKeyType.EfsmDrawer || this.UrlInfo.IsEfsmPublicDrawer;
        // Normal here is what lets the destination tree enable OK for this node.
        string permission = objectNode.writable ? DWDITreeNodeAccessPermissionFlag.Normal : DWDITreeNodeAccessPermissionFlag.ReadOnly;
        nodes.Add(CreateNode(objectNode.name, type, objectNode.uri, this.UrlInfo.Server + "/" + this.UrlInfo.CabinetID + "/", permission,
          new DWDIUrlInfo(this.UrlInfo.Server, this.UrlInfo.CabinetID, objectNode.uri, objectNode.webURL, isEfsm)));
      }
      return nodes;
    }

    /// <summary>
    /// ツリーノードを作成します。キーは DWDITreeNodeKey.TemplateObjectKey の形式です。
    /// </summary>
    internal static TreeNode CreateNode(string text, string type, string id, string url, string permission, DWDIUrlInfo urlInfo)
    {
      TreeNode node = new TreeNode(text);
      // Type, id, URL and permission are formatted into the Name; the destination tree reads the
      // permission back from its end.
      node.Name = string.Format(CultureInfo.InvariantCulture, DWDITreeNodeKey.TemplateObjectKey, type, id, url, permission);
      // ImageKey holds the type, which the destination tree compares with Cabinet.
      node.ImageKey = type;
      node.SelectedImageKey = type;
      node.Tag = urlInfo;
      return node;
    }

    private static string GetNodeType(ObjectNode objectNode)
    {
      switch ((ConstData.DYNAMIC_STRUCTURE_TYPE)objectNode.objectType)
      {
        case ConstData.DYNAMIC_STRUCTURE_TYPE.FOLDER:
          return DWDITreeNodeKeyType.Folder;
        case ConstData.DYNAMIC_STRUCTURE_TYPE.EFSM_PUBLIC_CAB:
          return DWDITreeNodeKeyType.EfsmDrawer;
        case ConstData.DYNAMIC_STRUCTURE_TYPE.PUBLIC_CAB:
        case ConstData.DYNAMIC_STRUCTURE_TYPE.DEDICATE_CAB:
          // A URI naming a private drawer makes the node a user drawer, whatever its writability.
          if (objectNode.uri.Contains("privateDrawer"))
          {
            return DWDITreeNodeKeyType.UserDrawer;
          }
          return objectNode.writable ? DWDITreeNodeKeyType.Drawer : DWDITreeNodeKeyType.ReadonlyDrawer;
        default:
          // Anything else is Nothing and is skipped by GetObjectNodes.
          return DWDITreeNodeKeyType.Nothing;
      }
    }
  }
}
