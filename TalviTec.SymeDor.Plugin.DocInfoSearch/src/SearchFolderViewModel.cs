/*
 * Fills the search folder combo box with candidate root folders and copies the folder and
 * subfolder choices into the search conditions. SetupSearchFolder first builds
 * userConfiguration.RootFolders from the startup folder, the button root folders and the previous
 * root folder. It then copies that list into the combo box. The reference button can append a
 * folder later. Combo items are kept in the same order as RootFolders, so a list index can be used
 * as the SelectedIndex. Exceptions are swallowed throughout, leaving the state as it was at the
 * failing step.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

    using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;

	using DravoNor.FB.SymeDor.Toolkit;

	public class SearchFolderViewModel {
		private UserConfiguration userConfiguration;
		private SearchConfiguration searchConfiguration;
		private ComboBox comboBoxSearchFolder;
		private CheckBox checkBoxSearchSubFolder;
		private const string folderPathSuffix = @"\";

		public SearchFolderViewModel(UserConfiguration userConfiguration,
									 SearchConfiguration searchConfiguration,
									 ComboBox comboBoxSearchFolder,
									 CheckBox checkBoxSearchSubFolder) {
			this.userConfiguration = userConfiguration;
			this.searchConfiguration = searchConfiguration;
			this.comboBoxSearchFolder = comboBoxSearchFolder;
			this.checkBoxSearchSubFolder = checkBoxSearchSubFolder;
		}

		/// <summary>
		/// Neither RootFolders nor the combo items are cleared here, so each call appends again.
		/// </summary>
		public void SetupSearchFolder() {

            try {
                makeRootFolderList();

                foreach (string folderPath in userConfiguration.RootFolders) {
                    comboBoxSearchFolder.Items.Add(folderPath);
                }

                if (userConfiguration.RootFolders != null &&
                    userConfiguration.RootFolders.Count != 0) {
                    // Selects the first entry, which is the startup folder whenever that folder
                    // passed the path check.
                    comboBoxSearchFolder.SelectedIndex = 0;
                }
            }
            catch {
            }
		}

		private void makeRootFolderList() {

            try {
                // FS上のスタートアップフォルダをリストに追加
                // "\"がついている場合は"\"を消す
                if (userConfiguration.StartUpFolder.EndsWith(folderPathSuffix)) {
                    // Removing from the last index drops only the final separator: "C:\Docs\"
                    // becomes "C:\Docs". Without this, the duplicate check would treat the two
                    // spellings as different.
                    userConfiguration.StartUpFolder = userConfiguration.StartUpFolder.Remove(userConfiguration.StartUpFolder.LastIndexOf(folderPathSuffix));
                }
                // CheckFolderPath returns 0 when the path is accepted. The startup folder is added
                // without the duplicate check, since it comes first.
                if (new FolderPathUtility().CheckFolderPath(userConfiguration.StartUpFolder) == 0) {
                    userConfiguration.RootFolders.Add(userConfiguration.StartUpFolder);
                }

                // FS上のボタン情報のルート格納フォルダをリストに追加
                foreach (ButtonInformation buttonInformation in userConfiguration.ButtonInformations) {
                    // INIファイルのボタン情報にルート格納フォルダがなかったら、ドキュワークスユーザフォルダを格納
                    if (String.Equals(buttonInformation.RootFolder, string.Empty)) {
                        // The substitute path is written back into the button information, so the
                        // change outlives this call.
                        buttonInformation.RootFolder = getXDWUserFolderPath();
                    }

                    // The match is exact and case-sensitive, so "C:\Docs" and "c:\docs" would both
                    // be listed. Empty paths are skipped.
                    if (notOverlapRootFolder(buttonInformation.RootFolder, userConfiguration.RootFolders)) {
                        userConfiguration.RootFolders.Add(buttonInformation.RootFolder);
                    }
                }

                // 前回のルート格納フォルダをリストに追加
                // 前回のルート格納フォルダが空だったら、ドキュワークスユーザフォルダを格納
                if (String.Equals(userConfiguration.PreviousRootFolder, string.Empty)) {
                    userConfiguration.PreviousRootFolder = getXDWUserFolderPath();
                }
                if (notOverlapRootFolder(userConfiguration.PreviousRootFolder, userConfiguration.RootFolders)) {
                    userConfiguration.RootFolders.Add(userConfiguration.PreviousRootFolder);
                }
            }
            catch {
            }
		}

		/// <summary>
		/// Returns true only for a non-empty path not yet in the list. A null list ends in the
		/// catch and returns false.
		/// </summary>
		private bool notOverlapRootFolder(string folderPath, List<string> rootFolders) {

            try {
                if (string.IsNullOrEmpty(folderPath)) {
                    return false;
                }

                if (rootFolders.Contains(folderPath)) {
                    return false;
                }
            }
            catch {
                return false;
            }

			return true;
		}

		private string getXDWUserFolderPath() {
		    string xdwUserFolderPath = string.Empty;

			// The path arrives through the ref argument, which starts as string.Empty.
			Xdwapi.XDW_GetInformation(6, ref xdwUserFolderPath);

			return xdwUserFolderPath;
		}

		public void SetTargetSearchFolder() {

            try {
                // With nothing selected, SelectedItem is null and the exception is swallowed, so
                // TargetFolder keeps its old value.
                searchConfiguration.Conditions.TargetFolder = comboBoxSearchFolder.SelectedItem.ToString();
            }
            catch {
            }
		}

		public void ButtonReferenceClick(string referenceFolderPath) {

            try {
                // The result code picks the action: 0 accepts the path, 2 and 1 show the
                // invalid-path and path-length messages, and any other value does nothing.
                int resultFolderPathCheck = new FolderPathUtility().CheckFolderPath(referenceFolderPath);

                if (resultFolderPathCheck == 0) {
                    // ルート格納フォルダリストを更新する
                    if (updateRootFolderList(referenceFolderPath)) {
                        // The combo is rebuilt from RootFolders rather than appended to, so item
                        // positions stay equal to list indexes.
                        comboBoxSearchFolder.Items.Clear();

                        foreach (string folderPath in userConfiguration.RootFolders) {
                            comboBoxSearchFolder.Items.Add(folderPath);
                        }
                    }

                    // 検索の起点フォルダに、参照で選択したフォルダパスを格納
                    searchConfiguration.Conditions.TargetFolder = referenceFolderPath;
                    // The accepted path is either newly added or already present, so IndexOf finds
                    // it and the combo shows it selected.
                    comboBoxSearchFolder.SelectedIndex = userConfiguration.RootFolders.IndexOf(searchConfiguration.Conditions.TargetFolder);
                }
                else if (resultFolderPathCheck == 2) {
                    new MessageBoxUtility().Show(
                        Resources.InvalidFolderPathError,
                        Resources.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
                }
                else if (resultFolderPathCheck == 1) {
                    new MessageBoxUtility().Show(
                        Resources.InvalidFolderPathLengthError,
                        Resources.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
                }
            }
            catch {
            }
		}

		/// <summary>
		/// Returns true only when the path was actually appended. Duplicates, empty paths and
		/// errors return false, so the combo is left untouched.
		/// </summary>
		private bool updateRootFolderList(string referenceFolderPath) {

            try {
                if (!notOverlapRootFolder(referenceFolderPath, userConfiguration.RootFolders)) {
                    return false;
                }

                userConfiguration.RootFolders.Add(referenceFolderPath);

                return true;
            }
            catch {
            }

            return false;
		}


		/// <summary>
		/// Copies the stored subfolder setting into the checkbox. SetSearchSubFolder does the
		/// reverse.
		/// </summary>
		public void ReflectSearchSubFolder() {

            try {
                checkBoxSearchSubFolder.Checked = searchConfiguration.Conditions.SearchSubFolder;
            }
            catch {
            }
		}

		public void SetSearchSubFolder() {

            try {
                searchConfiguration.Conditions.SearchSubFolder = checkBoxSearchSubFolder.Checked;
            }
            catch {
            }
		}
	}
}
