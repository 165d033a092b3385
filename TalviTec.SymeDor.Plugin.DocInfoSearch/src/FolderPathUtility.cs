/*
 * Validates a folder path and returns a code: 2 for null, empty or invalid characters, 1 for 248
 * or more characters, 2 for a relative or missing folder, else 0.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System.IO;

    /// <summary>
    /// フォルダパスのチェック
    /// </summary>
    internal class FolderPathUtility
    {
        /// <summary>
        /// フォルダパスの最大長（MAX_PATH からファイル名 8.3 分を除いた長さ）
        /// </summary>
        public const int MaxFolderPathLength = 248;

        /// <summary>
        /// フォルダパスをチェックする
        /// </summary>
        /// <param name="folderPath">フォルダパス</param>
        /// <returns>0:正常 1:パスが長すぎる 2:不正なパス（空・不正文字・相対パス・存在しない）</returns>
        public int CheckFolderPath(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath) || folderPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return 2;
            }

            // Runs after the character test, so an overlong path with invalid characters gives 2,
            // while a path of exactly 248 characters already gives 1.
            if (folderPath.Length >= MaxFolderPathLength)
            {
                return 1;
            }

            if (!Path.IsPathRooted(folderPath) || !Directory.Exists(folderPath))
            {
                return 2;
            }

            return 0;
        }
    }
}
