/*
 * Writes a list of header cells and a list of data cells to a CSV file through CsvWriter, using
 * commas as separators, after creating the target folder. The short overload fixes the encoding
 * and header choice and delegates to the full one. The full overload reports success as 0 and
 * turns any exception into a coded error value instead of throwing.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Common
{
    /// <summary>
    /// 属性情報クラス
    /// </summary>
    internal class AttrInfo
    {
        #region Public方法

        /// <summary>
        /// CSV ファイルの出力を行います
        /// </summary>
        /// <param name="strPath">出力先</param>
        /// <param name="listHeader">ヘッダリスト</param>
        /// <param name="listData">データリスト</param>
        /// <returns>処理結果</returns>
        public static uint CsvOut(string strPath, List<string> listHeader, List<string> listData)
        {
            // Defaults are UTF-8 encoding, with the header row written.
            return CsvOut(strPath, listHeader, listData, Encoding.UTF8, true);
        }

        /// <summary>
        /// CSV ファイルの出力を行います
        /// </summary>
        /// <param name="strPath">出力先</param>
        /// <param name="listHeader">ヘッダリスト</param>
        /// <param name="listData">データリスト</param>
        /// <returns>処理結果</returns>
        public static uint CsvOut(string strPath, List<string> listHeader, List<string> listData, Encoding csvEncoding, bool outputCsvHeader)
        {
            try
            {
                string dirPath = Path.GetDirectoryName(strPath);
                // Creates the missing folder chain so the writer can open the file;
                // CreateDirectory also makes any missing parent folders.
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                // The using block disposes the writer, which closes the file before 0 is returned.
                using (CsvWriter writer = new CsvWriter(strPath, csvEncoding, false))
                {
                    if (outputCsvHeader)
                    {
                        // ヘッダを書き込み
                        writer.WriteHeader(listHeader, ",");
                    }

                    // データを書き込み
                    writer.WriteData(listData, ",");
                }
                return 0u;
            }
            catch
            {
                // Any failure, including a null path, lands here. The result sets bit 0x08000000
                // and ORs in the thread's last Win32 error, so a last error of 5 gives 0x08000005.
                return 0x08000000u | (uint)Marshal.GetLastWin32Error();
            }
        }

        #endregion
    }
}
