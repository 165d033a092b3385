/*
 * Appends delimited text lines to a file through a StreamWriter that the constructor opens in
 * append mode, using UTF-8 unless another encoding is given. WriteBuildData writes a timestamp
 * field and then each value, following every field with the separator, and can optionally quote
 * fields CSV-style. Dispose closes the file. The finalizer does not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace TalviTec.SymeDor.Plugin.DocInfoSearch.Common
{
    /// <summary>
    /// The class shares its name with System.IO.TextWriter, so code in this namespace must qualify
    /// the framework type to use it.
    /// </summary>
    public class TextWriter : IDisposable
    {
        /// <summary>書き込みのStreamWriter</summary>
        private System.IO.StreamWriter StWriter;

        /// <summary>コンストラクタ</summary>
        /// <param name="FilePath">ファイルパス</param>
        public TextWriter(string FilePath)
        {
            // Encoding.UTF8 writes a byte-order mark only when the stream starts at position 0,
            // that is, for a new or empty file.
            Open(FilePath, System.Text.Encoding.UTF8);
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="FilePath">ファイルパス</param>
        /// <param name="Encode">Encode</param>
        public TextWriter(string FilePath, System.Text.Encoding Encode)
        {
            Open(FilePath, Encode);
        }

        /// <summary>デストラクタ</summary>
        ~TextWriter()
        {
            this.Dispose(false);
        }


        /// <summary>ファイルをクローズする。</summary>
        /// <param name="DoClose">trueの場合はファイルをクローズする。</param>
        protected virtual void Dispose(bool DoClose)
        {
            // Only an explicit Dispose closes the writer. The finalizer path passes false and does
            // nothing.
            if (DoClose == true)
            {
                this.Close();
            }
        }

        /// <summary>ファイルをオープンする。</summary>
        /// <param name="FilePath">ファイルパス</param>
        /// <param name="Encode">Encode</param>
        private void Open(string FilePath, System.Text.Encoding Encode)
        {
            // A second Open on an already open writer is ignored.
            if (this.StWriter != null)
            {
                return;
            }
            // With append set to true, a missing file is created and an existing one is added to,
            // never truncated.
            this.StWriter = new System.IO.StreamWriter(FilePath, true, Encode);
        }

        /// <summary>書き込みを行う</summary>
        /// <param name="DateTime">日時</param>
        /// <param name="Values">値</param>
        /// <param name="Separator">区切り文字</param>
        public void WriteBuildData(string DateTime, IEnumerable<string> Values, string Separator, bool ConvertData)
        {
            // Every field, the last one included, is followed by the separator. Example: time "t",
            // values ["a", "b,c"], separator ",", conversion on gives the line t,a,"b,c", with a
            // trailing comma.
            var builder = new System.Text.StringBuilder();

            //時間
            if (ConvertData == false)
            {
                builder.Append(DateTime);
            }
            else
            {
                builder.Append(this.ConvetData(DateTime));
            }

            builder.Append(Separator);

            //値
            foreach (var value in Values)
            {
                if (ConvertData == false)
                {
                    builder.Append(value);
                }
                else
                {
                    builder.Append(this.ConvetData(value));
                }

                builder.Append(Separator);

            }

            this.StWriter.WriteLine(builder.ToString());
        }

        /// <summary>
        /// 特定の文字は変換を行う
        /// </summary>
        /// <param name="Value">値</param>
        private string ConvetData(string Value)
        {

            //書式
            // ･ドキュメントのファイル名にカンマがある場合、日本語の場合は「スペース」が入る場合があります。
            // ･ドキュメントのファイル名に改行がある場合、改行が入る場合があります。
            // ･ドキュメントのファイル名にダブルクォーテーションがある場合、２つ続けあたったダブルクォーテーションが入る場合があります。

            //①Nullになる場合は空白にする
            if (string.IsNullOrEmpty(Value) == true)
            {
                // Null becomes empty so the Contains checks below cannot throw.
                Value = "";
            }

            //"を含む場合は、囲ってから変換。
            if (Value.Contains('"') == true
                || Value.Contains('\r') == true
                || Value.Contains('\n') == true
                || Value.Contains(',') == true)
            {
                Value = string.Format("\"{0}\"", Value.Replace("\"", "\"\""));
            }

            return Value;
        }

        /// <summary>ファイルをクローズする。</summary>
        private void Close()
        {
            // Safe to call more than once, because the reference is cleared once the writer is
            // closed.
            if (this.StWriter == null)
            {
                return;
            }

            this.StWriter.Close();
            this.StWriter.Dispose();
            this.StWriter = null;
        }


        /// <summary>破棄する。</summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
