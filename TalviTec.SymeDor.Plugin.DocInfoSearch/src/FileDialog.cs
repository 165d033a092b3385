/*
 * Shows the standard Windows save-file and folder-browser dialogs and hands back the chosen path
 * through a ref parameter alongside the DialogResult.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TalviTec.SymeDor.Plugin.DocInfoSearch;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    public static class FileDialog
    {

        public static DialogResult OpenSaveFileDialog(string defaultFolder, string fileName, ref string outFilePath)
        {
            DialogResult dlgresult = DialogResult.Cancel;
            try
            {

                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = fileName;
                dlg.InitialDirectory = defaultFolder;
                dlg.Filter = Properties.Resources.CMN_CSV_SAVE_FILTER_TEXT;
                dlg.FilterIndex = 1;
                dlg.Title = Properties.Resources.CMN_CSV_SAVE_TITLE_TEXT;
                dlg.RestoreDirectory = true;
                dlg.OverwritePrompt = true;
                // OverwritePrompt asks before an existing file is replaced, while CheckPathExists
                // = false lets a path in a folder that does not exist pass.
                dlg.CheckPathExists = false;
                dlgresult = dlg.ShowDialog();

                if (dlgresult == DialogResult.OK)
                {
                    // outFilePath keeps its incoming value unless the user pressed OK.
                    outFilePath = dlg.FileName;
                }
            }
            catch
            {
                // Any exception from building or showing the dialog reaches the caller unchanged.
                throw;
            }
            return dlgresult;
        }

        public static DialogResult OpenFolderBrowserDialog(string selectedFolderPath, ref string referenceFolderPath)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.ShowNewFolderButton = false;
            folderBrowserDialog.Description = Properties.Resources.FolderBrowesrDialogMessage;
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
            // A preset path is applied only if it names an existing folder; otherwise the dialog
            // opens at the desktop root.
            if (!string.IsNullOrEmpty(selectedFolderPath) && Directory.Exists(selectedFolderPath))
            {
                folderBrowserDialog.SelectedPath = selectedFolderPath;
            }

            DialogResult dlgresult = folderBrowserDialog.ShowDialog();
            // This is assigned whatever the result, so after Cancel it holds the preset path or an
            // empty one, and callers can tell the cases apart only by the returned DialogResult.
            referenceFolderPath = folderBrowserDialog.SelectedPath;

            return dlgresult;
        }
    }
}
