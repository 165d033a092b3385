using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Common
{
    /// <summary>
    /// CSV ファイルの書き込み（各項目を「"」で囲み、項目内の「"」は「""」にする）
    /// </summary>
    internal class CsvWriter : IDisposable
    {
        /// <summary>
        /// 書き込み先
        /// </summary>
        private readonly StreamWriter writer;

        /// <summary>
        /// CSV ファイルを開きます
        /// </summary>
        /// <param name="path">出力先</param>
        /// <param name="encoding">文字コード</param>
        /// <param name="append">既存のファイルに追記するか</param>
        public CsvWriter(string path, Encoding encoding, bool append)
        {
            this.writer = new StreamWriter(path, append, encoding);
        }

        /// <summary>
        /// ヘッダ行を書き込みます
        /// </summary>
        /// <param name="header">ヘッダリスト</param>
        /// <param name="separator">区切り文字</param>
        public void WriteHeader(List<string> header, string separator)
        {
            this.WriteData(header, separator);
        }

        /// <summary>
        /// データ行を書き込みます
        /// </summary>
        /// <param name="data">データリスト</param>
        /// <param name="separator">区切り文字</param>
        public void WriteData(List<string> data, string separator)
        {
            this.writer.WriteLine(string.Join(separator, data.Select(d => "\"" + (d ?? string.Empty).Replace("\"", "\"\"") + "\"")));
        }

        /// <summary>
        /// ファイルを閉じます
        /// </summary>
        public void Dispose()
        {
            this.writer.Dispose();
        }
    }
}
