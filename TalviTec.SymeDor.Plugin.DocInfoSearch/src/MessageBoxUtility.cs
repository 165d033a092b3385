namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System.Windows.Forms;

    /// <summary>
    /// メッセージボックス表示
    /// </summary>
    internal class MessageBoxUtility
    {
        /// <summary>
        /// メッセージボックスを表示する
        /// </summary>
        /// <param name="text">メッセージ</param>
        /// <param name="caption">タイトル</param>
        /// <param name="buttons">ボタン</param>
        /// <param name="icon">アイコン</param>
        /// <param name="defaultButton">既定のボタン</param>
        /// <returns>押されたボタン</returns>
        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}
