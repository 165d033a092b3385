using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Common;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIForms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.Classes;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    /// <summary>
    /// Static entry point for the plugin's folder operations. Progress form controller, log folder
    /// and sign-in state are held in static members, so one upload runs at a time.
    /// </summary>
    public class WFOperation
    {
        /// <summary>
        /// HRESULT returned when the operation is canceled (HRESULT_FROM_WIN32(ERROR_CANCELLED))
        /// </summary>
        private const int ErrorCancelled = unchecked((int)0x800704C7);

        /// <summary>
        /// WFProgressFormController
        /// </summary>
        public static WFProgressFormController wfProgressFormController;

        /// <summary>
        /// Folder directory of log files
        /// </summary>
        public static string LogFolderPath
        {
            get
            {
                return DWDIWebAPIOperation.LogFolderPath;
            }
            set
            {
                DWDIWebAPIOperation.LogFolderPath = value;
            }
        }

        /// <summary>
        /// Check whether the user has been login.
        /// </summary>
        /// <returns> True if hits success , otherwise then return false.</returns>
        public static bool IsLogin
        {
            get
            {
                try
                {
                    // Initialization runs on every read, so the property works without
                    // constructing a WFOperation first.
                    AuthorizationManagerWrapper.Instance.Initialization(LogFolderPath, 3);
                    //check if the user has been login
                    DWDIWebAPIOperation.UserIsCredible = !string.IsNullOrEmpty(WFWebAPICommunicationModel.Classes.AuthManager.GetToken(false));
                    // The cached flag follows the token check; any exception reports the user as
                    // signed out.
                    return DWDIWebAPIOperation.UserIsCredible;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public WFOperation()
        {
            AuthorizationManagerWrapper.Instance.Initialization(LogFolderPath, 3);
        }

        /// <summary>
        /// This method to specify and push a file to WorkingFolder
        /// </summary>
        /// <param name="urlInfo"></param>
        /// <param name="folderPath">Destination</param>
        /// <param name="dstFilePathList">File List</param>
        /// <param name="handle">Handle of main window(IntPtr)</param>
        /// <param name="efsmFileEvidenceInfoObject">Efsm file evidence information object</param>
        /// <param name="loginHandle">Logon handle</param>
        /// <param name="msg">MESSAGE</param>
        /// <returns>
        ///     0: Succeeded
        ///     other values: Canceled (by the user) or exception was thrown (by WebException and so on)
        /// </returns>
        public int PushFileToWF(ref DWDIUrlInfo urlInfo, string folderPath, //
                                List<string> dstFilePathList, IntPtr handle,
                                EfsmFileEvidenceInfoObject efsmFileEvidenceInfoObject,
                                IntPtr loginHandle,
                                out string msg)
        {
            DWDIWebAPIOperation.ErrorMsg = string.Empty;
            msg = string.Empty;
            // Becomes the owner for dialogs raised during the operations that follow.
            DWDIWebAPIOperation.Owner = new NativeWindow(handle);

            string url = urlInfo.Server;
            string cabinetID = urlInfo.CabinetID;
            string webAddress = urlInfo.WebAddress;
            //check the user is login
            int iResult = DWDIWebAPIOperation.RecordTrueAuthencation(loginHandle);
            // A failed sign-in check returns before the progress form is created, so no form is
            // left open.
            if (iResult != 0)
            {
                msg = DWDIWebAPIOperation.ErrorMsg;
                return iResult;
            }

            wfProgressFormController = new WFProgressFormController();
            wfProgressFormController.ShowProgressForm(new NativeWindow(handle));

            try
            {
                // specify a folder repository
                if (!string.IsNullOrEmpty(folderPath))
                {
                    // Each backslash segment is one folder level, walked from the folder in
                    // urlInfo downward. For example, "A\B" looks for A, then looks for B inside A.
                    var splitFolderPath = folderPath.Split('\\');
                    for (int i = 0; i < splitFolderPath.Length; i++)
                    {
                        bool folderFound = false;

                        // Stop processing if the user cancels.
                        if (wfProgressFormController.IsCancel)
                        {
                            wfProgressFormController.CloseProgressForm();
                            return ErrorCancelled;
                        }

                        // The listing uses urlInfo.FolderID, which each earlier segment has moved
                        // one level deeper.
                        DWDIWebAPIOperation_GetObjectList getObjectList = new DWDIWebAPIOperation_GetObjectList(urlInfo, urlInfo.FolderID);
                        DWDIOption.ThrowExceptionForHResult(DWDIWebAPIOperation.StartOperationWithAuth(getObjectList, loginHandle, true));
                        foreach (TreeNode node in getObjectList.GetObjectNodes())
                        {
                            //  Action: Select a sub-folder of the specified name
                            if (node.Text == splitFolderPath[i] && node.ImageKey == "<Folder>")
                            {
                                // Folder found.
                                folderFound = true;

                                urlInfo = DWDIWFAddressTreeForm.GetUrlInfo(node);
                                // Server and cabinet stay fixed from the starting folder; only
                                // folder ID, web address and drawer flag come from the found node.
                                urlInfo = new DWDIUrlInfo(url, cabinetID, urlInfo.FolderID, urlInfo.WebAddress, urlInfo.IsEfsmPublicDrawer);
                                break;
                            }
                        }
                        // A missing level is created, and the next segment is looked up under the
                        // new folder.
                        if (!folderFound)
                        {
                            DWDIWebAPIOperation_CreateFolder createFolder = new DWDIWebAPIOperation_CreateFolder(urlInfo, splitFolderPath[i]);
                            DWDIOption.ThrowExceptionForHResult(DWDIWebAPIOperation.StartOperationWithAuth(createFolder, loginHandle, true));
                            // The web address is the original starting one, not that of the new
                            // folder.
                            urlInfo = new DWDIUrlInfo(url, cabinetID, createFolder.FolderID, webAddress, urlInfo.IsEfsmPublicDrawer);

                        }
                    }
                }

                // Stop processing if the user cancels.
                if (wfProgressFormController.IsCancel)
                {
                    wfProgressFormController.CloseProgressForm();
                    return ErrorCancelled;
                }

                // upload
                for (int i = 1; i <= dstFilePathList.Count; i++)
                {
                    // The index is 1-based for the progress display, so the list is read at i - 1.
                    wfProgressFormController.RefreshProgressForm(i, dstFilePathList.Count, dstFilePathList[i - 1]);
                    // The first failing file throws and ends the loop, so later files are not
                    // uploaded.
                    DWDIOption.ThrowExceptionForHResult(DWDIWebAPIOperation.StartOperationWithAuth(new DWDIWebAPIOperation_PushFile(urlInfo, dstFilePathList[i - 1], true, efsmFileEvidenceInfoObject),
                        loginHandle, true));
                }
            }
            catch (Exception e)
            {
                // The caller gets the exception's HRESULT. The progress form is closed here, as the
                // operation closes it only when it shows its message, not after a cancel.
                wfProgressFormController.CloseProgressForm();
                iResult = e.HResult;
                msg = DWDIWebAPIOperation.ErrorMsg;
                return (int)iResult;
            }

            if (wfProgressFormController != null)
            {
                wfProgressFormController.CloseProgressForm();
            }

            msg = DWDIWebAPIOperation.ErrorMsg;
            // Reaching this point, iResult is still the 0 from the sign-in check.
            return iResult;

        }

        /// <summary>
        /// Specify WorkingFolder folder
        /// </summary>
        /// <param name="urlInfo"></param>
        /// <param name="handle">Handle for main window(IntPtr)</param>
        public void SelectWFFolder(out DWDIUrlInfo urlInfo, IntPtr handle)
        {
            try
            {
                using (DWDIWFAddressTreeForm dwdiWFAddressTreeForm = new DWDIWFAddressTreeForm())
                {

                    // Get root folders under server node.
                    DWDIWebAPIOperation_GetCabinetList getCabinetList = new DWDIWebAPIOperation_GetCabinetList();
                    DWDIOption.ThrowExceptionForHResult(DWDIWebAPIOperation.StartOperationWithAuth(getCabinetList, handle, false));
                    dwdiWFAddressTreeForm.FillTree(getCabinetList.GetCabinetNodes());

                    // Display the dialog.
                    if (dwdiWFAddressTreeForm.ShowDialog(new NativeWindow(handle)) != DialogResult.OK)
                    {
                        // Thrown so that a cancelled dialog reaches the catch below, which sets
                        // urlInfo to null.
                        DWDIOption.ThrowExceptionForHResult(ErrorCancelled);
                    }
                    urlInfo = dwdiWFAddressTreeForm.UrlInfo;
                }
            }
            catch
            {
                // Null means cancelled or failed; the caller cannot tell which.
                urlInfo = null;
            }
        }        
        
                
        /// <summary>
        /// This method to GetEvidenceSettingInfoProperty
        /// </summary>
        /// <param name="urlInfo"></param>
        /// <param name="propertyList">Property List</param>
        /// <param name="handle">Handle for main window(IntPtr)</param>
        public void GetEvidenceSettingInfoProperty(DWDIUrlInfo urlInfo, ref EvidenceSettingInfoProperty[] propertyList, IntPtr handle)
        {
            try
            {
                DWDIWebAPIOperation_GetEfsmFileEvidence getEfsmFileEvidence = new DWDIWebAPIOperation_GetEfsmFileEvidence(urlInfo);
                DWDIOption.ThrowExceptionForHResult(DWDIWebAPIOperation.StartOperationWithAuth(getEfsmFileEvidence, handle, false));
                propertyList = getEfsmFileEvidence.GetEsip();
            }
            catch
            {
                // Any failure yields null rather than an exception.
                propertyList = null;
            }
        }
        
        /// <summary>
        /// This method to Logout
        /// </summary>
        /// <param name="urlInfo">Url Info</param>
        public void Logout(DWDIUrlInfo urlInfo)
        {
            try
            {
                // Show OK/Cancel dialog to confirm.
                if (MessageBox.Show(
                    DWDIWFResource.IDS_LOGOUT_CONTENT,
                    DWDIWFResource.IDS_LOGOUT_TITLE,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None,
                    MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return;
                }
                DWDIWebAPIOperation_Logout logout = new DWDIWebAPIOperation_Logout(urlInfo);
                logout.Run();
                // The flag is cleared only after Run returns; an exception leaves it unchanged and
                // is swallowed.
                DWDIWebAPIOperation.UserIsCredible = false;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Check access token exist
        /// </summary>
        /// <param name="urlInfo"></param>        
        public bool IsAuthorizationInfoSaved(DWDIUrlInfo urlInfo)
        {
            // urlInfo is not used; the check does not depend on the folder.
            return WFWebAPICommunicationModel.Classes.AuthManager.IsAuthorizationInfoSaved();
        }

        /// <summary>
        /// Wraps a raw window handle so it can be used as an owner for forms and dialogs.
        /// </summary>
        private class NativeWindow : IWin32Window
        {
            IntPtr handle;
            public NativeWindow(IntPtr pParent)
            {
                this.handle = pParent;
            }

            public virtual IntPtr Handle
            {
                get { return this.handle; }
            }
        }
    }
}
