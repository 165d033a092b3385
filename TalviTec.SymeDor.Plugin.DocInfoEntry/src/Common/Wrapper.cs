/*
 * Deletes and copies files for callers that pass null-terminated character pointers, and turns
 * every outcome into a code: 0 for success, or ERROR_EX ORed with a Win32 error number. Checks
 * made before the file call give fixed codes, and exceptions from File.Delete or File.Copy are
 * mapped by ToWin32Error. The methods are unsafe, so the caller must pass pointers to
 * null-terminated strings.
 */
using System;
using System.IO;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Common
{
    /// <summary>
    /// ファイル操作のラッパー。結果は 0(成功) か、Win32 エラーコードに 0x08000000 を付けた値です。
    /// </summary>
    public class Wrapper
    {
        /// <summary>エラーコードに付ける拡張ビット</summary>
        private const uint ERROR_EX = 0x08000000;

        /// <summary>
        /// ファイルを削除します。
        /// </summary>
        /// <param name="lpFileName">NULL 終端のファイルパス</param>
        /// <returns>0 またはエラーコード</returns>
        public unsafe uint Wrap_DeleteFile(char* lpFileName)
        {
            string path = new string(lpFileName);
            if (!File.Exists(path))
            {
                // A missing file gives 0x08000002, and File.Delete is not called.
                return ERROR_EX | 2; // ERROR_FILE_NOT_FOUND
            }
            try
            {
                File.Delete(path);
            }
            catch (Exception e)
            {
                return ERROR_EX | ToWin32Error(e);
            }
            return 0;
        }

        /// <summary>
        /// ファイルをコピーします。
        /// </summary>
        /// <param name="lpExistingFileName">NULL 終端のコピー元パス</param>
        /// <param name="lpNewFileName">NULL 終端のコピー先パス</param>
        /// <param name="bFailIfExists">true:コピー先があれば失敗する</param>
        /// <returns>0 またはエラーコード</returns>
        public unsafe uint Wrap_CopyFile(char* lpExistingFileName, char* lpNewFileName, bool bFailIfExists)
        {
            string newFileName = new string(lpNewFileName);
            if (bFailIfExists && File.Exists(newFileName))
            {
                // An existing target with bFailIfExists gives 0x08000050. In every other case the
                // copy below overwrites the target.
                return ERROR_EX | 80; // ERROR_FILE_EXISTS
            }
            try
            {
                File.Copy(new string(lpExistingFileName), newFileName, true);
            }
            catch (Exception e)
            {
                return ERROR_EX | ToWin32Error(e);
            }
            return 0;
        }

        /// <summary>
        /// 例外を Win32 エラーコードにします。
        /// </summary>
        private static uint ToWin32Error(Exception e)
        {
            if (e is FileNotFoundException)
            {
                return 2; // ERROR_FILE_NOT_FOUND
            }
            if (e is DirectoryNotFoundException)
            {
                return 3; // ERROR_PATH_NOT_FOUND
            }
            if (e is UnauthorizedAccessException)
            {
                return 5; // ERROR_ACCESS_DENIED
            }
            // Other exceptions use the low 16 bits of their HResult: 0x80070020 gives 32, which is
            // returned as 0x08000020.
            uint code = (uint)e.HResult & 0xFFFF;
            // Low bits of 0 would give 0, which reads as success, so 31 is used instead.
            return code != 0 ? code : 31; // ERROR_GEN_FAILURE
        }
    }
}
