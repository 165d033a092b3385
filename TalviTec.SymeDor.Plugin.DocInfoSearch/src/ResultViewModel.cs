/*
 * Builds the result grid's columns from the display column setting and opens the file shown in a
 * clicked row. UpdateDataGridViewResult clears the grid's columns and gives the shared user
 * configuration a new, empty ColumnTitle list. UpdateColumnTitle then appends the header texts in
 * a fixed order, and the grid gets one column per title. FileOpen later finds the file path column
 * by matching its header text, so it depends on the titles written here.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Windows.Forms;

	using DravoNor.FB.SymeDor.Toolkit;

	public class ResultViewModel {
		private UserConfiguration userConfiguration;
		private SearchConfiguration searchConfiguration;
		private DataGridView dataGridView;

		public List<string> FilePath {
			get;
			set;
		}

		public ResultViewModel(UserConfiguration userConfiguration, SearchConfiguration searchConfiguration, DataGridView dataGridView) {
			this.userConfiguration = userConfiguration;
            this.searchConfiguration = searchConfiguration;
			this.dataGridView = dataGridView;
            FilePath = new List<string>();
		}

		/// <summary>
		/// Grid columns follow the order of ColumnTitle exactly, so column index i shows title i.
		/// </summary>
		public void UpdateDataGridViewResult(bool isInitialDisplay) {
			this.dataGridView.Columns.Clear();

			// UpdateColumnTitle only appends, so the list is replaced first; otherwise titles from
			// the previous rebuild would pile up. Callers of UpdateColumnTitle must supply a
			// non-null list themselves.
			userConfiguration.ColumnTitle = new List<string>();

			UpdateColumnTitle(searchConfiguration.DisplaySetting, isInitialDisplay);

			for (int i = 0; i < userConfiguration.ColumnTitle.Count; i++) {
                // Internal names are positional: three titles give Column0, Column1 and Column2,
                // with the titles as header text.
                this.dataGridView.Columns.Add(string.Format("Column{0}", i), userConfiguration.ColumnTitle[i]);
			}
		}

		public void UpdateColumnTitle(ColumnSetting columnSetting, bool isInitialDisplay) {
			// The file name column is always first, whatever the setting says.
			userConfiguration.ColumnTitle.Add(ConstData.ColumnFileName.Name);

			if (columnSetting.DocumentType) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnDocumentType.Name);
			}
			if (columnSetting.AttributeInfo) {
				// On the first display a single placeholder attribute column is shown. Later
				// displays show one column per non-empty attribute name instead.
				if (isInitialDisplay) {
					userConfiguration.ColumnTitle.Add(ConstData.ColumnAttributeInfo.Name);
				}
				else {
					// With an empty document type, no attribute columns are added even though
					// AttributeInfo is on. A null value is not equal to string.Empty, so it takes
					// the branch.
					if (!String.Equals(searchConfiguration.Conditions.SpecifyDocumentType, string.Empty)) {
						foreach (string attributeName in userConfiguration.AttributeNames) {
							if (!string.IsNullOrEmpty(attributeName)) {
								userConfiguration.ColumnTitle.Add(attributeName);
							}
						}
					}
				}
			}

			if (columnSetting.FileSize) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnFileSize.Name);
			}
			if (columnSetting.FileType) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnFileType.Name);
			}
			if (columnSetting.LastUpdateDate) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnLastUpdateDate.Name);
			}
			if (columnSetting.CreationDate) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnCreationDate.Name);
			}
			if (columnSetting.LastAccessDate) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnLastAccessDate.Name);
			}
			if (columnSetting.Pages) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnPages.Name);
			}
			if (columnSetting.Title) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnTitle.Name);
			}
			if (columnSetting.Subtitle) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnSubtitle.Name);
			}
			if (columnSetting.Author) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnAuthor.Name);
			}
			if (columnSetting.Keyword) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnKeyword.Name);
			}
			if (columnSetting.Comment) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnComment.Name);
			}
			if (columnSetting.FilePath) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnFilePath.Name);
			}
			if (columnSetting.FolderPath) {
				userConfiguration.ColumnTitle.Add(ConstData.ColumnFolderPath.Name);
			}
		}

		/// <summary>
		/// Cell event handler that looks for the column whose header equals the file path title;
		/// the last match wins. If the file path column is hidden, it returns without doing
		/// anything.
		/// </summary>
		public void FileOpen(object sender, DataGridViewCellEventArgs e) {
			// Any failure is swallowed silently, for example a header-row click where RowIndex is
			// -1, or an empty cell whose Value is null.
			try {
				DataGridView data = sender as DataGridView;
				int column = 0;
				bool flag = false;

				foreach (DataGridViewColumn col in data.Columns) {
					if (string.Compare(col.HeaderCell.Value.ToString(), ConstData.ColumnFilePath.Name, false) == 0) {
						column = col.Index;
						flag = true;
					}
				}
				if (!flag) {
					return;
				}

				string filePath = data.Rows[e.RowIndex].Cells[column].Value.ToString();

				using (Process process = new Process()) {
					process.StartInfo.FileName = filePath;
					// Disposing the Process afterwards only releases the handle; the started
					// program keeps running.
					process.Start();
				}
			}
			catch {
			}
		}
	}
}
