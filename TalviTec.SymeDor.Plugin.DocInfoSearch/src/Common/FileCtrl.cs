using System;
using System.IO;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch.Common
{
    class FileCtrl
    {
        /// <summary>
        /// Delete File with Windows API.
        /// </summary>
        /// <param name="TargetPath">File Path include wildcard.</param>
        /// <returns>0 or error code.</returns>
        public static unsafe uint DeleteFile(string TargetPath)
        {
            DocInfoEntry.Common.Wrapper wrapper
                = new DocInfoEntry.Common.Wrapper();
            uint ret = 0;
            string Path = System.IO.Path.GetDirectoryName(TargetPath);
            string FileName = System.IO.Path.GetFileName(TargetPath);

            if(Directory.Exists(Path) == false)
            {
                // A missing folder returns this code before any pattern check or deletion.
                return 134217730u;
            }

            // Wildcard patterns are accepted only when the folder path contains the user's
            // ApplicationData path; otherwise 87 is returned and nothing is deleted.
            if (FileName.Contains("*"))
            {
                // ApplicationData only can delete file.
                string AppData
                    = Environment.GetFolderPath(
                        Environment.SpecialFolder.ApplicationData);
                if (Path.Contains(AppData) ==false)
                {
                    return 87u;
                }
            }

            uint retTemp = 0;
            string[] FileArr = Directory.GetFiles(Path, FileName);
            foreach(string file in FileArr)
            {
                // Combine returns file unchanged when it is already rooted, as GetFiles results
                // are here.
                string filePath = System.IO.Path.Combine(Path, file);
                char[] pFileName = (filePath + "\0").ToCharArray();

                fixed (char* lpDeletePath = pFileName)
                {
                    retTemp = wrapper.Wrap_DeleteFile(lpDeletePath);
                    if (retTemp != 0 && ret == 0)
                    {
                        // Only the first nonzero result is kept, so later failures never overwrite
                        // it and deletion goes on for the remaining matches.
                        ret = retTemp;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Copy a file.
        /// </summary>
        /// <param name="SrcPath">Source file path.</param>
        /// <param name="DstPath">Destination file path.</param>
        /// <param name="Overwrite">Overwrite an existing destination.</param>
        /// <returns>0 or error code.</returns>
        public static uint CopyFile(string SrcPath, string DstPath, bool Overwrite)
        {
            if (File.Exists(SrcPath) == false)
            {
                return 134217730u;
            }

            try
            {
                File.Copy(SrcPath, DstPath, Overwrite);
            }
            catch (Exception e)
            {
                return ErrorCode(e, DstPath);
            }
            return 0;
        }

        /// <summary>
        /// Copy a file; when the destination name is taken, " (2)", " (3)", ... is added to it.
        /// </summary>
        /// <param name="SrcPath">Source file path.</param>
        /// <param name="DstPath">Wanted destination file path.</param>
        /// <param name="NewFilePath">Destination file path used.</param>
        /// <returns>0 or error code.</returns>
        public static uint CopyFileByUniqFileName(string SrcPath, string DstPath, out string NewFilePath)
        {
            string Dir = System.IO.Path.GetDirectoryName(DstPath);
            string Name = System.IO.Path.GetFileNameWithoutExtension(DstPath);
            string Ext = System.IO.Path.GetExtension(DstPath);
            NewFilePath = DstPath;
            for (int i = 2; File.Exists(NewFilePath) || Directory.Exists(NewFilePath); i++)
            {
                NewFilePath = System.IO.Path.Combine(Dir, string.Format("{0} ({1}){2}", Name, i, Ext));
            }
            return CopyFile(SrcPath, NewFilePath, false);
        }

        /// <summary>
        /// Rename a file in its folder.
        /// </summary>
        /// <param name="TargetPath">File path.</param>
        /// <param name="NewFileName">New file name.</param>
        /// <returns>0 or error code.</returns>
        public static uint RenameFile(string TargetPath, string NewFileName)
        {
            if (File.Exists(TargetPath) == false)
            {
                return 134217730u;
            }

            string DstPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(TargetPath), NewFileName);
            try
            {
                File.Move(TargetPath, DstPath);
            }
            catch (Exception e)
            {
                return ErrorCode(e, DstPath);
            }
            return 0;
        }

        /// <summary>
        /// Windows error code of a failed copy or move.
        /// </summary>
        private static uint ErrorCode(Exception e, string DstPath)
        {
            if (e is UnauthorizedAccessException)
            {
                return 5u;      // ERROR_ACCESS_DENIED
            }
            if (File.Exists(DstPath))
            {
                return 80u;     // ERROR_FILE_EXISTS
            }
            if (e is DirectoryNotFoundException)
            {
                return 3u;      // ERROR_PATH_NOT_FOUND
            }
            return 87u;         // ERROR_INVALID_PARAMETER
        }
    } // class
}
