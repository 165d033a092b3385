/*
 * Holds a server, cabinet ID, folder ID, web address and public-drawer flag, which are set only by
 * the constructors and exposed through read-only properties. One constructor takes each part
 * directly. The other derives server and cabinet ID from a single cabinet path.
 */
using System;
using System.Globalization;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    public class DWDIUrlInfo
    {
        private string server;
        private string cabinetID;
        private string folderID;
        private string webAddress;
        private bool isEfsmPublicDrawer;

        public string Server
        {
            get { return this.server; }
        }
        public string CabinetID
        {
            get { return this.cabinetID; }
        }
        public string FolderID
        {
            get { return this.folderID; }
        }
        public string WebAddress
        {
            get { return this.webAddress; }
        }
        public bool IsEfsmPublicDrawer
        {
            get { return this.isEfsmPublicDrawer; }
        }

        public DWDIUrlInfo(string server, string cabinetID, string folderID, string webAddress, bool isEfsmPublicDrawer)
        {
            this.server = server;
            this.cabinetID = cabinetID;
            this.folderID = folderID;
            this.webAddress = webAddress;
            this.isEfsmPublicDrawer = isEfsmPublicDrawer;
        }

        /// <summary>
        /// Splits cabinetPath at its last slash, so "srv/cab1/" gives server "srv" and cabinetID
        /// "cab1".
        /// </summary>
        public DWDIUrlInfo(string cabinetPath, string folder, string webAddress, bool isEfsmPublicDrawer)
        {
            // Drops one trailing slash first so the split finds the slash before the cabinet ID
            // rather than the one at the end.
            if (cabinetPath.EndsWith("/", true, CultureInfo.InvariantCulture))
            {
                cabinetPath = cabinetPath.Substring(0, cabinetPath.Length - 1);
            }

            int idx = cabinetPath.LastIndexOf('/');
            // Needs a slash after position 0, so with no slash (including an empty path) or only a
            // leading one, Server and CabinetID stay null.
            if (idx > 0)
            {
                this.server = cabinetPath.Substring(0, idx);
                this.cabinetID = cabinetPath.Substring(idx + 1);
            }

            this.folderID = folder;
            this.webAddress = webAddress;
            this.isEfsmPublicDrawer = isEfsmPublicDrawer;
        }
    }
}
