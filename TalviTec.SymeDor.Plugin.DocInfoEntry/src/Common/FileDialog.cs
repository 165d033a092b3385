/*
 * Shows the standard Windows open and save file dialogs with the same defaults and hands the
 * chosen path back through a ref parameter. Both methods open on the user's desktop when the
 * requested initial directory does not exist, and preselect the first filter entry. Both write
 * outFilePath only when the user confirms with OK; on cancel the caller's value is left as it was.
 * The open dialog requires the file to exist already, while the save dialog asks before
 * overwriting one.
 */
using System;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Common
{
    public static class FileDialog
    {
        #region Public Method

        /// <summary>
        /// ファイルを開くダイアログを表示する
        /// </summary>
        /// <param name="fileName">表示するファイル名</param>
        /// <param name="initialDirectory">初期表示ディレクトリ</param>
        /// <param name="filter">フィルタ</param>
        /// <param name="outFilePath">指定したファイル名</param>
        /// <returns>ダイアログのステータス</returns>
        public static DialogResult ShowOpenFileDialog(
            string fileName, string initialDirectory, string filter, ref string outFilePath)
        {
            // Cancel is only the starting value: ShowDialog replaces it, and an exception leaves
            // the method before it is returned.
            DialogResult dr = DialogResult.Cancel;

            try
            {

                // A new dialog is created on every call, so no selection or folder carries over
                // from an earlier call.
                var ofd = new OpenFileDialog();
                //ファイル名の初期値設定
                ofd.FileName = fileName;

                //初期表示ディレクトリ設定
                if (!System.IO.Directory.Exists(initialDirectory))
                {
                    // Directory.Exists is false for a null, empty or missing path, so each of
                    // these cases opens on the desktop.
                    initialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                }
                ofd.InitialDirectory = initialDirectory;

                //「ファイルの種類」に表示される選択肢を指定する
                ofd.Filter = filter;

                //フィルタ指定
                ofd.FilterIndex = 1;

                //ダイアログボックスを閉じる前に現在のディレクトリを復元
                ofd.RestoreDirectory = true;

                //存在しないファイルが指定されたときは警告を表示
                ofd.CheckFileExists = true;

                //存在しないパスが指定されたときは警告を表示
                ofd.CheckPathExists = true;

                //ダイアログを表示する
                dr = ofd.ShowDialog();

                //OKボタンがクリックされたとき
                if (dr == DialogResult.OK)
                {
                    //読み込みファイルパス取得
                    outFilePath = ofd.FileName;
                }

            }
            catch
            {
                // Exceptions from setting up or showing the dialog reach the caller unchanged.
                throw;
            }

            // When the result is anything other than OK, outFilePath still holds the caller's
            // value.
            return dr;

        }

        /// <summary>
        /// ファイルを保存するダイアログを表示する
        /// </summary>
        /// <param name="fileName">表示するファイル名</param>
        /// <param name="initialDirectory">初期表示ディレクトリ</param>
        /// <param name="filter">フィルタ</param>
        /// <param name="outFilePath">指定したファイル名</param>
        /// <returns>ダイアログのステータス</returns>
        public static DialogResult ShowSaveFileDialog(
            string fileName, string initialDirectory, string filter, ref string outFilePath)
        {
            DialogResult dr = DialogResult.Cancel;

            try
            {

                // Mirrors the open dialog, but CheckFileExists is not set, so a new file name is
                // accepted and an existing one triggers the overwrite prompt.
                var sfd = new SaveFileDialog();
                //ファイル名の初期値設定
                sfd.FileName = fileName;

                //初期表示ディレクトリ設定
                if (!System.IO.Directory.Exists(initialDirectory))
                {
                    initialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                }
                sfd.InitialDirectory = initialDirectory;

                //「ファイルの種類」に表示される選択肢を指定する
                sfd.Filter = filter;

                //フィルタ指定
                sfd.FilterIndex = 1;

                //ダイアログボックスを閉じる前に現在のディレクトリを復元
                sfd.RestoreDirectory = true;

                //既存ファイル上書き確認
                sfd.OverwritePrompt = true;

                //存在しないパスが指定されたときは警告を表示
                sfd.CheckPathExists = true;

                //ダイアログを表示する
                dr = sfd.ShowDialog();

                //OKボタンがクリックされたとき
                if (dr == DialogResult.OK)
                {
                    //書き込みファイルパス取得
                    outFilePath = sfd.FileName;
                }

            }
            catch
            {
                throw;
            }

            // Callers should check for DialogResult.OK before using outFilePath.
            return dr;
        }
        #endregion
    }
}
