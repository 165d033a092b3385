/*
 * Moves the option dialog's choices between OptionForm and SearchConfiguration.
 * ReflectSettingToOputionForm fills both checked list boxes and the character-code radio buttons
 * from the shared configuration. SetOptionSetting reads them into another configuration,
 * IsSameOptionSetting compares that configuration with the shared one, and ApplyOptionSetting
 * copies it in. OptionForm must be set before the form methods run. Each list item index is mapped
 * by reflection to the ColumnSetting bool property whose name is that index's ConstData.ColumnInfo
 * name.
 */
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// オプション画面（表示項目・出力項目・文字コード）のビューモデル
    /// </summary>
    public class OptionFormViewModel
    {
        /// <summary>
        /// 文書情報検索設定（メイン画面と共有）
        /// </summary>
        private SearchConfiguration searchConfiguration;

        /// <summary>
        /// オプション画面（Load 時に設定される）
        /// </summary>
        public OptionForm OptionForm { get; set; }

        public OptionFormViewModel(SearchConfiguration searchConfiguration)
        {
            this.searchConfiguration = searchConfiguration;
        }

        /// <summary>
        /// 現在の設定をオプション画面に反映する
        /// </summary>
        public void ReflectSettingToOputionForm()
        {
            reflectColumnSetting(this.searchConfiguration.DisplaySetting, this.OptionForm.checkedListBoxDisplay);
            reflectColumnSetting(this.searchConfiguration.OutputSetting, this.OptionForm.checkedListBoxOutput);
            // Any code other than ShiftJIS selects the UTF-8 button, so exactly one radio button
            // ends up checked.
            this.OptionForm.radioButtonShiftJIS.Checked = this.searchConfiguration.OutputCharacterCode == SearchConfiguration.ShiftJIS;
            this.OptionForm.radioButtonUTF8.Checked = this.searchConfiguration.OutputCharacterCode != SearchConfiguration.ShiftJIS;
        }

        /// <summary>
        /// オプション画面の選択内容を設定に読み込む
        /// </summary>
        public void SetOptionSetting(SearchConfiguration configuration)
        {
            readColumnSetting(this.OptionForm.checkedListBoxDisplay, configuration.DisplaySetting);
            readColumnSetting(this.OptionForm.checkedListBoxOutput, configuration.OutputSetting);
            // Reading back stores only ShiftJIS or UTF8, whatever other code the configuration
            // held before.
            configuration.OutputCharacterCode = this.OptionForm.radioButtonShiftJIS.Checked ? SearchConfiguration.ShiftJIS : SearchConfiguration.UTF8;
        }

        /// <summary>
        /// 設定が現在の設定と同じか
        /// </summary>
        public bool IsSameOptionSetting(SearchConfiguration configuration)
        {
            if (configuration.OutputCharacterCode != this.searchConfiguration.OutputCharacterCode)
            {
                return false;
            }

            // Checks every ColumnInfo index from 0 through FolderPath, including the fixed file
            // name and path columns that the list boxes never change.
            for (int i = 0; i <= (int)ConstData.ColumnInfo.FolderPath; i++)
            {
                if (isChecked(configuration.DisplaySetting, i) != isChecked(this.searchConfiguration.DisplaySetting, i)
                    || isChecked(configuration.OutputSetting, i) != isChecked(this.searchConfiguration.OutputSetting, i))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 設定を文書情報検索設定に適用する
        /// </summary>
        public void ApplyOptionSetting(SearchConfiguration configuration)
        {
            this.searchConfiguration.DisplaySetting = configuration.DisplaySetting;
            this.searchConfiguration.OutputSetting = configuration.OutputSetting;
            this.searchConfiguration.OutputCharacterCode = configuration.OutputCharacterCode;
        }

        /// <summary>
        /// 項目の表示・出力フラグ（ColumnInfo と同名の ColumnSetting のプロパティ）
        /// </summary>
        private static bool isChecked(ColumnSetting setting, int index)
        {
            // For example, index 2 is cast to ColumnInfo, and its name selects a ColumnSetting
            // property whose bool is returned. A name with no matching property makes GetProperty
            // return null, and the call then throws.
            return (bool)typeof(ColumnSetting).GetProperty(((ConstData.ColumnInfo)index).ToString()).GetValue(setting, null);
        }

        /// <summary>
        /// ファイル名・保存パスは常に表示（不定状態のまま）
        /// </summary>
        private static bool isFixed(int index)
        {
            return index == ConstData.ColumnFileName.Index || index == ConstData.ColumnFilePath.Index;
        }

        private static void reflectColumnSetting(ColumnSetting setting, CheckedListBox listBox)
        {
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                // Fixed columns are skipped here and in readColumnSetting, so this class never
                // changes their check state or their stored flag.
                if (!isFixed(i))
                {
                    listBox.SetItemChecked(i, isChecked(setting, i));
                }
            }
        }

        private static void readColumnSetting(CheckedListBox listBox, ColumnSetting setting)
        {
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                if (!isFixed(i))
                {
                    typeof(ColumnSetting).GetProperty(((ConstData.ColumnInfo)i).ToString()).SetValue(setting, listBox.GetItemChecked(i), null);
                }
            }
        }
    }
}
