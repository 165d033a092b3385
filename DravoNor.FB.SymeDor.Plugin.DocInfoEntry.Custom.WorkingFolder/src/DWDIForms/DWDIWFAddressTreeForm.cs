/*
 * Lets the user pick an upload destination from a tree whose roots the caller supplies through
 * FillTree and whose children are loaded on first expansion. Each node's Tag carries its
 * DWDIUrlInfo, and every added node gets an empty placeholder child so it shows as expandable;
 * BeforeExpand replaces that placeholder with the object list fetched for the node. OK is enabled
 * only while a writable non-cabinet node is selected, and clicking it copies that node's
 * DWDIUrlInfo into UrlInfo.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIForms
{
    /// <summary>
    /// Working Folder 保存先選択フォーム: キャビネット・ドロア・フォルダのツリーから保存先を選びます。
    /// 子ノードは展開時に取得します。
    /// </summary>
    public class DWDIWFAddressTreeForm : Form
    {
        private readonly TreeView treeView = new TreeView();
        private readonly Button okButton = new Button();

        /// <summary>
        /// 選択された保存先(OKで閉じたときのみ)。
        /// </summary>
        public DWDIUrlInfo UrlInfo { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DWDIWFAddressTreeForm()
        {
            Text = DWDIWFResource.AddressTreeFormTitle;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 400);

            treeView.SetBounds(12, 12, 336, 340);
            treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            treeView.HideSelection = false;
            treeView.BeforeExpand += TreeView_BeforeExpand;
            // Re-evaluated on each selection change, so OK greys out again when a cabinet or
            // read-only node is chosen.
            treeView.AfterSelect += (s, e) => okButton.Enabled = IsDestination(e.Node);
            Controls.Add(treeView);

            okButton.Text = DWDIWFResource.OkButton;
            okButton.SetBounds(182, 362, 80, 26);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Enabled = false;
            okButton.Click += (s, e) =>
            {
                UrlInfo = GetUrlInfo(treeView.SelectedNode);
                // Setting DialogResult closes the form when it is shown as a dialog; closing by
                // Cancel leaves UrlInfo null.
                DialogResult = DialogResult.OK;
            };
            Controls.Add(okButton);
            AcceptButton = okButton;

            Button cancelButton = new Button();
            cancelButton.Text = DWDIWFResource.SelectCancelButton;
            cancelButton.SetBounds(268, 362, 80, 26);
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            Controls.Add(cancelButton);
            CancelButton = cancelButton;
        }

        /// <summary>
        /// ノードが示す保存先を返します。
        /// </summary>
        public static DWDIUrlInfo GetUrlInfo(TreeNode node)
        {
            return node == null ? null : node.Tag as DWDIUrlInfo;
        }

        /// <summary>
        /// ルートにキャビネットのノードを並べます。
        /// </summary>
        public void FillTree(List<TreeNode> cabinetNodes)
        {
            // Clears first, so a second call replaces the roots instead of appending.
            treeView.Nodes.Clear();
            foreach (TreeNode node in cabinetNodes)
            {
                AddExpandable(treeView.Nodes, node);
            }
        }

        /// <summary>
        /// 書き込めるドロア・フォルダのみ保存先にできます。
        /// </summary>
        private static bool IsDestination(TreeNode node)
        {
            // CreateNode formats the permission flag into the node Name; object nodes get Normal
            // only when writable, and cabinets always get ReadOnly.
            return node != null && node.ImageKey != DWDITreeNodeKeyType.Cabinet
                && node.Name.EndsWith(DWDITreeNodeAccessPermissionFlag.Normal);
        }

        /// <summary>
        /// 子ノードが未取得であることを示す空ノードを付けて追加します。
        /// </summary>
        private static void AddExpandable(TreeNodeCollection nodes, TreeNode node)
        {
            // The blank child lets the tree draw an expand button before the real children are
            // known.
            node.Nodes.Add(new TreeNode());
            nodes.Add(node);
        }

        private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Only a node whose sole child is the blank placeholder is fetched, so each node is
            // loaded once.
            if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null || e.Node.Nodes[0].Text.Length != 0)
            {
                return;
            }
            DWDIUrlInfo urlInfo = GetUrlInfo(e.Node);
            DWDIWebAPIOperation_GetObjectList getObjectList = new DWDIWebAPIOperation_GetObjectList(urlInfo, urlInfo.FolderID);
            if (DWDIWebAPIOperation.StartOperationWithAuth(getObjectList, Handle, false) != 0)
            {
                // Returning before Clear keeps the placeholder, so expanding again retries the
                // request.
                e.Cancel = true;
                return;
            }
            // If the fetched list is empty, the node ends up with no children and shows no expand
            // button afterwards.
            e.Node.Nodes.Clear();
            foreach (TreeNode child in getObjectList.GetObjectNodes())
            {
                AddExpandable(e.Node.Nodes, child);
            }
        }
    }
}
