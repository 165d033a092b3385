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
    } // class
}
