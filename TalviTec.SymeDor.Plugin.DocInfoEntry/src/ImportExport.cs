/*
 * Imports document types from an XML attribute template into the user configuration and exports
 * them back, reporting each outcome in a message box. Import reads the file under one of two XML
 * namespaces and merges it with the existing types through AttributeTemplate.Add. It replaces the
 * configuration's dt only when the merge fits. Export converts dt through AttributeTemplate.Set
 * and writes it under the first namespace.
 */
using System.Windows.Forms;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Both operations work on the UserConfig given to the constructor, and Import assigns its
    /// result into that object's dt.
    /// </summary>
    public class ImportExport
    {
        #region "変数定義"
        /// <summary>
        /// 元のユーザー定義情報
        /// </summary>
        private UserConfig originalUserConfig;

        /// <summary>
        /// XMLの名前空間
        /// （現行）
        /// </summary>
        private const string nameSpace_FF = "http://www.dravonor.com/fb/SymeDor/DocumentInfomationEntry/AttributeData/2018/07";

        /// <summary>
        /// XMLの名前空間
        /// （移行中のため、旧名前空間も考慮する）
        /// </summary>
        private const string nameSpace_FX = "http://www.talvitec.co.jp/SymeDor/DocumentInfomationEntry/AttributeData/2018/07";

        #endregion "変数定義"

        #region "public メソッド"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="originalUserConfig">
        /// 元のユーザー定義情報
        /// </param>
        public ImportExport( UserConfig originalUserConfig )
        {
            this.originalUserConfig = originalUserConfig;
        }

        /// <summary>
        /// ユーザー設定定義ファイル取込み機能メソッド
        /// </summary>
        /// <param name="filePath">
        /// ユーザー設定定義ファイルのフルパス
        /// </param>
        /// <returns>
        ///  true  ：フォーマットの読み込みが成功
        /// (異常値の読み込み含む)
        /// false  ：読込みエラーに伴う失敗
        /// (ユーザーにエラーメッセージを表示)
        /// </returns>
        public bool Import( string filePath )
        {
            try
            {
                // Reading is tried under nameSpace_FF first and again under nameSpace_FX when the
                // first read returns null, so files in either namespace load.
                AttributeTemplate attributeTemplate = new AttributeTemplate();

                // 現行の名前空間で読込を行う
                attributeTemplate = new CustomXmlSerializer().Read<AttributeTemplate>( nameSpace_FF, filePath );

                // 現行の名前空間で読込めなかった場合（移行措置）
                if ( attributeTemplate == null )
                {
                    // 旧名前空間で読込を行う
                    attributeTemplate = new CustomXmlSerializer().Read<AttributeTemplate>( nameSpace_FX, filePath );
                }

                // Null after both reads counts as a read failure and gets the same warning as an
                // exception.
                if ( attributeTemplate == null )
                {
                    // 取込みエラー
                    MessageBox.Show(
                        Properties.Resources.MessageImportFailure,
                        Properties.Resources.LABEL_USER_CONFIG, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning );

                    return false;
                }

                // 取込中のユーザー定義情報格納用
                UserConfig temporaryUserConfig = new UserConfig();

                // 書類種数が取り込み不可である場合
                if ( attributeTemplate.Add( originalUserConfig.dt, ref temporaryUserConfig.dt ) == false )
                {
                    // 取込み不可
                    System.Windows.Forms.MessageBox.Show( 
                        Properties.Resources.MessageImportOverLimit,
                        Properties.Resources.LABEL_USER_CONFIG, 
                        System.Windows.Forms.MessageBoxButtons.OK, 
                        System.Windows.Forms.MessageBoxIcon.Warning );

                    // Add keeps the named existing types in order and appends template types with
                    // new names. It fails once a new one would need a slot past the length of the
                    // existing array: with 20 slots and 18 named types, two new names fit and a
                    // third fails.
                    return false;
                }

                // Only reached after a successful merge, so a failed import leaves the original
                // types untouched; the merged array built in temporaryUserConfig replaces them
                // whole.
                originalUserConfig.dt = temporaryUserConfig.dt;
            }
            catch
            {
                // 取込みエラー
                System.Windows.Forms.MessageBox.Show( Properties.Resources.MessageImportFailure,
                    Properties.Resources.LABEL_USER_CONFIG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );

                // Any exception, including one from the merge, ends the import with the generic
                // failure message and no change to dt.
                return false;
            }

            // 取込み成功
            System.Windows.Forms.MessageBox.Show( 
                Properties.Resources.MessageImportSuccess,
                Properties.Resources.LABEL_USER_CONFIG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );

            return true;
        }

        /// <summary>
        /// ユーザー定義ファイルをエクスポートする
        /// </summary>

        /// <param name="filePath">
        /// ユーザー設定定義ファイルのフルパス
        /// </param>        
        public void Export( string filePath )
        {
            try
            {
                AttributeTemplate attributeTemplate = new AttributeTemplate();

                // Set keeps only types with a non-empty name, in array order.
                attributeTemplate.Set( originalUserConfig.dt );
                
                // XmlSerializerを用いてシリアライズして出力する処理
                new CustomXmlSerializer().Write( nameSpace_FF , filePath, attributeTemplate );
            }
            catch
            {
                // エクスポートエラー
                MessageBox.Show( 
                    Properties.Resources.MessageExportFailure, 
                    Properties.Resources.LABEL_USER_CONFIG, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning );

                // On failure only the warning is shown, and the method returns before the success
                // message.
                return;
            }

            // エクスポート成功
            MessageBox.Show( 
                Properties.Resources.MessageExportSuccess, 
                Properties.Resources.LABEL_USER_CONFIG, 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Information );
        }       
        #endregion "public メソッド"
    }
}
