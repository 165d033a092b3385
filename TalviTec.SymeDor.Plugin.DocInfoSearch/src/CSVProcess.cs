namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;

    /// <summary>
    /// this class process csv file
    /// </summary>
    internal class CSVProcess
    {
        #region 定数
        /// <summary>
        /// Function name        ：CSV区切り文字定数
        /// </summary>
        private const string CSV_SEPARATOR = ",";
        #endregion

        /// <summary>
        /// 出力ファイルのストリーム
        /// </summary>
        public StreamWriter outfileStream;

        #region 定数

        /// <summary>
        /// 処理はエラーなしで正常終了
        /// </summary>
        public const uint ERROR_SUCCESS = 0;

        /// <summary>
        /// システムが書き込みデバイスのエラーを検出
        /// </summary>
        private const uint ERROR_WRITE_FAULT = 0x0000001D;

        /// <summary>
        /// キャッシュメモリ使用量上限(バイト)
        /// </summary>
        private const uint MAX_FLUSHMEMSIZE = 0x06400000;

        /// <summary>
        /// 搭載物理メモリに対するキャッシュメモリ使用量上限(％)
        /// </summary>
        private const uint AVAIL_FLUSHMEM_PERCENT = 5;
        #endregion

        /// <summary>
        /// output size
        /// </summary>
        public ulong outputSize;

        /// <summary>
        /// out put path
        /// </summary>
        private string csvFilePath = ConstData.LogPath;
        
        /// <summary>
        /// out put file name
        /// </summary>
        private string csvFileName = Resources.CSVFILENAME;

        /// <summary>
        /// save file when the output reaches this size (bytes)
        /// </summary>
        public ulong flushMemSize = MAX_FLUSHMEMSIZE;
        
        /// <summary>
        /// output list of csv
        /// </summary>
        public List<string> output = new List<string>();

        /// <summary>
        /// 「CSVProcess」クラスのコンストラクタです。
        /// </summary>
        public CSVProcess()
        {
            ulong memsizeMax = 0;
            try
            {
                // If the memory query fails the total stays 0, which makes the flush threshold 0
                // below.
                memsizeMax = getTotalMemorySizeEx();
            }
            catch (Exception)
            {
            }

            // 5 percent of physical memory: 8 GiB gives about 429 MB, which is then capped to
            // 0x06400000 bytes (100 MiB). Multiplying before dividing keeps precision.
            flushMemSize = memsizeMax * AVAIL_FLUSHMEM_PERCENT / 100;

            if (flushMemSize > MAX_FLUSHMEMSIZE)
            {
                flushMemSize = MAX_FLUSHMEMSIZE;
            }
        }

        /// <summary>
        /// 「CSVProcess」クラスのデストラクタです。
        /// </summary>
        /// -----------------------------------------------------------------------------
        ~CSVProcess()
        {
            // Output is flushed on every write, so closing here only releases the writer; the
            // underlying file stream may already be finalized, so errors are ignored.
            if (this.outfileStream != null)
            {
                try
                {
                    this.outfileStream.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Function name：メモリ情報取得処理
        /// Overview      ：Gets the status of the system memory
        /// </summary>
        /// <param name="lpbuffer">Receives information about current memory availability</param>
        [DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatusEx")]
        private static extern void GlobalMemoryStatusEx(ref MemoryStatusEx lpbuffer);

        /// <summary>
        /// Function name：搭載メモリサイズ取得処理
        /// Overview      ：Get total memory size.
        /// </summary>
        /// <returns>Return memory size.</returns>
        private static ulong getTotalMemorySizeEx()
        {
            MemoryStatusEx buffer = default(MemoryStatusEx);

            // GlobalMemoryStatusEx requires dwLength set to the structure size before the call.
            buffer.dwLength = (uint)Marshal.SizeOf(buffer);

            GlobalMemoryStatusEx(ref buffer);

            // The API result is not checked; on failure the buffer stays zero and 0 is returned.
            return buffer.ullTotalPhys;
        }

        /// <summary>
        /// Function name：CSVファイル出力用文字列変換処理
        /// Overview      ：出力文字列の「"」を「""」に置き換え、「"(ダブルコーテーション)」で囲む
        /// </summary>
        /// <param name="inputString">入力文字列</param>
        /// <returns>
        /// 正常時:文字列
        /// 異常時:入力された文字列
        /// </returns>
        public string makeEscapeData(string inputString)
        {
            try
            {
                // 空の場合はそのまま処理
                if (string.IsNullOrEmpty(inputString))
                {
                    // Null becomes an empty quoted field "" so the column count stays the same.
                    inputString = string.Empty;
                }

                // Quotes are doubled and the field wrapped, e.g. a"b becomes "a""b", so commas and
                // quotes inside values keep their column.
                return String.Format("\"{0}\"", inputString.Replace("\"", "\"\""));
            }
            catch
            {
                return inputString;
            }
        }

        /// <summary>
        /// Function name：出力データ取り込み処理
        /// Overview      ：File input output
        /// </summary>
        /// <param name="stream">入力データ格納用ストリームオブジェクト</param>
        /// <param name="data">入力するデータ</param>
        /// <returns>
        /// 正常時:True
        /// 異常時:False
        /// </returns>
        public bool writeOutputData(StreamWriter stream, string data)
        {
            if (stream == null)
            {
                return false;
            }

            // Null or empty data writes nothing, not even an empty line.
            if (!string.IsNullOrEmpty(data))
            {
                stream.WriteLine(data);
            }

            return true;
        }

        /// <summary>
        /// Function name：出力データ取り込み処理
        /// Overview      ：File input output
        /// </summary>
        /// <param name="stream">入力データ格納用ストリームオブジェクト</param>
        /// <param name="datas">入力するデータ</param>
        /// <returns>
        /// 正常時:True
        /// 異常時:False
        /// </returns>
        public bool writeOutputData(StreamWriter stream, List<string> datas)
        {
            if (stream == null)
            {
                return false;
            }

            foreach (string data in datas)
            {
                // Each string becomes its own line; empty strings are skipped by the single-line
                // overload.
                this.writeOutputData(stream, data);
            }

            return true;
        }

        /// <summary>
        /// Function name：CSV出力列名取り込み処理
        /// Overview      ：OutPut CilumnTitle
        /// </summary>
        /// <param name="outFilePath">出力先ファイルパス</param>
        /// <param name="outFileEncoding">出力エンコード</param>
        /// <returns>
        /// 正常時:0
        /// 異常時:29
        /// </returns>
        public ulong writeOutputColumnTitle(string outFilePath, Encoding outFileEncoding)
        {
            ulong result = 0;
            try
            {
                // ------------------------------------------------------------
                // 出力の列名は定数ファイル内の定数を使用します。
                // ------------------------------------------------------------
                List<string> outputCilumnTitle = new List<string>();
                // Column order here sets the header; rows written later must use the same order.
                outputCilumnTitle.Add(Resources.CSVPROCESS_OTHER_2);
                outputCilumnTitle.Add(ConstData.ColumnFileName.Name);
                outputCilumnTitle.Add(Resources.CSVPROCESS_OTHER_3);
                outputCilumnTitle.Add(Resources.CSVPROCESS_OTHER_4);
                outputCilumnTitle.Add(Resources.CSVPROCESS_OTHER_5);
                outputCilumnTitle.Add(ConstData.ColumnFilePath.Name);
                outputCilumnTitle.Add(ConstData.ColumnLastUpdateDate.Name);

                // ここから出力開始
                FileStream fileStream = new FileStream(outFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                // The stream stays open in outfileStream for later rows; it is closed by the owner
                // or the finalizer.
                this.outfileStream = new StreamWriter(fileStream, outFileEncoding);
                this.outfileStream.AutoFlush = true;
                this.writeOutputData(this.outfileStream, string.Join(CSV_SEPARATOR, outputCilumnTitle));
                return result;
            }
            catch (IOException)
            {
                // Only I/O errors are mapped to 29 (ERROR_WRITE_FAULT); other exceptions such as
                // access denial propagate to the caller.
                result = ERROR_WRITE_FAULT;
                return result;
            }
        }

        /// <summary>
        /// メモリ状態取得用構造体
        /// </summary>
        /// <remarks>https://msdn.microsoft.com/en-us/library/windows/desktop/aa366770%28v=vs.85%29.aspx</remarks>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct MemoryStatusEx
        {
            /// <summary>
            /// Size of the structure, in bytes. You must set this member before calling this function.
            /// </summary>
            public uint dwLength;

            /// <summary>
            /// Number between 0 and 100 that specifies the approximate percentage of physical memory that is in use (0 indicates no memory use and 100 indicates full memory use).
            /// </summary>
            public uint dwMemoryLoad;

            /// <summary>
            /// Total size of physical memory, in bytes.
            /// </summary>
            public ulong ullTotalPhys;

            /// <summary>
            /// Size of physical memory available, in bytes.
            /// </summary>
            public ulong ullAvailPhys;

            /// <summary>
            /// Size of the committed memory limit, in bytes. This is physical memory plus the size of the page file, minus a small overhead.
            /// </summary>
            public ulong ullTotalPageFile;

            /// <summary>
            /// Size of available memory to commit, in bytes. The limit is ullTotalPageFile.
            /// </summary>
            public ulong ullAvailPageFile;

            /// <summary>
            /// Total size of the user mode portion of the virtual address space of the calling process, in bytes.
            /// </summary>
            public ulong ullTotalVirtual;

            /// <summary>
            /// Size of unreserved and uncommitted memory in the user mode portion of the virtual address space of the calling process, in bytes.
            /// </summary>
            public ulong ullAvailVirtual;

            /// <summary>
            /// Size of unreserved and uncommitted memory in the extended portion of the virtual address space of the calling process, in bytes.
            /// </summary>
            public ulong ullAvailExtendedVirtual;
        }
    }
}
