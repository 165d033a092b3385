/*
 * Copies a file through a native wrapper and turns its raw return into a combined result code.
 * Success gives zero; any other value becomes an error-level file-handler code that carries the
 * low 16 bits of the native value.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Common
{
    /// <summary>
    /// File copy through the native wrapper.
    /// </summary>
    internal partial class FileCtrl
    {
        /// <summary>
        /// ファイルコピー
        /// </summary>
        /// <param name="SourcePath">コピー元のパス</param>
        /// <param name="DestinationPath">コピー先のパス</param>
        /// <param name="Overwrite">true:コピー先があれば上書きする</param>
        /// <returns>0 または結果コード(ファイルの種類コードと Win32 エラーコード)</returns>
        public static unsafe ulong CopyFile(string SourcePath, string DestinationPath, bool Overwrite)
        {
            Wrapper pWrapper = new Wrapper();
            // Each path gets an explicit terminating NUL so the pinned character buffer can be
            // read as a C-style string.
            char[] SourceC = (SourcePath + "\0").ToCharArray();
            char[] DestinationC = (DestinationPath + "\0").ToCharArray();
            uint Res;
            fixed (char* pSource = SourceC)
            fixed (char* pDestination = DestinationC)
            {
                // The wrapper takes a fail-if-exists flag, so Overwrite is passed inverted.
                Res = pWrapper.Wrap_CopyFile(pSource, pDestination, !Overwrite);
            }
            if (Res == 0)
            {
                return 0;
            }
            return CResultCommon.Create(CResultCommon.LEVEL_ERROR, CResultCommon.MOD_FILEHDR, CResultCommon.TYPE_FILE, 0, (int)(Res & 0xFFFF));
        }
    }
}
