namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder;
    using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder;
    using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;
    using TalviTec.SymeDor.Plugin.DocInfoEntry;
    using Xunit;

    /// <summary>
    /// Registration of a button whose destination is a Working Folder folder, through
    /// CFunctionManager as the entry dialog calls it, against the sign-in and Working Folder
    /// stand-ins.
    /// </summary>
    [Collection("SignIn")]
    public class WorkingFolderDestinationTests : IClassFixture<WorkingFolderStandIn>, IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "dwdi-wf-" + Guid.NewGuid().ToString("N"));
        private readonly string source;
        private readonly WorkingFolderStandIn fx;
        private readonly SignInStandIn signIn;

        public WorkingFolderDestinationTests(WorkingFolderStandIn fixture, SignInStandIn signIn)
        {
            fx = fixture;
            this.signIn = signIn;
            fx.Start(signIn.Service.Url);
            DocInfoEntryFunctionTests.useProductFolder(root);
            source = Directory.CreateDirectory(Path.Combine(root, "source")).FullName;
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Writes the button "Clone1" of the Invoice type into a drawer of the stand-in's cabinet
        /// (the customer is an evidence attribute, the folder rule the document type's name) and
        /// points the plug-in at the stand-in.
        /// </summary>
        private void writeButton(string drawer, bool isEvidenceDrawer)
        {
            UserConfigration settings = DocInfoEntryFunctionTests.settingsWithButton("Clone1", root);
            settings.Config.dt[5].BIsCsvOutput = false;
            settings.Config.dt[5].ai[0].bIsEvidenceAtr = true;
            settings.Config.dt[5].ai[0].StrEvidenceID = "customer";
            ButtonInformation button = settings.Config.ButtonInformations[0];
            button.RegistDestination = RegistTo.WORKINGFOLDER;
            button.RegistWFInformation = new WFInformation { ServerURL = fx.Server.TrimEnd('/'), CabinetID = "cab1", FolderID = drawer, IsEfsmPublicDrawer = isEvidenceDrawer };
            settings.WriteUserConfig(ConstData.UserConfigPath);
            // The plug-in reads its SERVER setting once per process.
            CheckInfo authInfo = DWDIWebAPIOperation.AuthInfo;
            authInfo.baseUrl = fx.Server;
            DWDIWebAPIOperation.AuthInfo = authInfo;
        }

        private string[] stagedFiles()
        {
            string staging = Path.Combine(ConstData.TempPath, "WorkingFolder");
            return Directory.Exists(staging) ? Directory.GetFiles(staging, "*", SearchOption.AllDirectories) : new string[0];
        }

        /// <summary>
        /// Signed out, the registration signs in through the plug-in. Two documents go into the
        /// folder their folder rule names (made in the drawer), named by
        /// the file rule, with their attributes in the document and the evidence field on the
        /// server; nothing stays in the temporary folder.
        /// </summary>
        [Fact]
        public void RegistrationUploadsTwoDocumentsIntoTheFolderPath()
        {
            AuthorizationManagerWrapper.Instance.Logout();
            AuthorizationManagerWrapper.Instance.ClearAuthorizationInfo();
            writeButton("efsmPublicDrawer-4", true);
            var files = new List<string> { DocInfoEntryFunctionTests.makeDocument(source, "scan1", "ACME"), DocInfoEntryFunctionTests.makeDocument(source, "scan2", "Globex") };

            var messages = new List<string>();
            List<ulong> results;
            using (DialogRunner.MessageBoxCloser(messages))
            {
                results = DocInfoEntryFunctionTests.registerEach(source, files, "Clone1");
            }
            Assert.Empty(messages);
            Assert.Equal(new[] { 0UL, 0UL }, results);

            ObjectNode folder = fx.List("efsmPublicDrawer-4", false).Single(n => n.name == "Invoice");
            ObjectNode[] documents = fx.List(folder.uri).OrderBy(n => n.name).ToArray();
            Assert.Equal(new[] { "ACME.xdw", "Globex.xdw" }, documents.Select(n => n.name));
            string stored = Path.Combine(fx.DataDir, "objects", documents[1].uri);
            Assert.Contains("customer=Globex", File.ReadAllLines(Path.Combine(stored, "props.txt")));
            string copy = Path.Combine(root, "copy.xdw");
            File.Copy(Path.Combine(stored, "content"), copy);
            Assert.Equal("Globex", DocInfoEntryFunctionTests.readAttribute(copy, "Customer"));
            Assert.Equal("Invoice", DocInfoEntryFunctionTests.readAttribute(copy, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.documentType));
            Assert.Empty(stagedFiles());
        }

        /// <summary>
        /// When the user declines the sign-in, the plug-in shows its message and the registration
        /// fails with a Working Folder result that the entry program shows no second message for;
        /// nothing is uploaded or left behind.
        /// </summary>
        [Fact]
        public void RefusedSignInFailsTheRegistration()
        {
            writeButton("guardedPublicDrawer-3", false);
            var files = new List<string> { DocInfoEntryFunctionTests.makeDocument(source, "scan1", "ACME") };
            var messages = new List<string>();
            ulong result;
            AuthorizationManagerWrapper.Instance.Logout();
            AuthorizationManagerWrapper.Instance.ClearAuthorizationInfo();
            signIn.Service.Refuse = true;
            try
            {
                using (DialogRunner.MessageBoxCloser(messages))
                {
                    result = DocInfoEntryFunctionTests.registerEach(source, files, "Clone1")[0];
                }
            }
            finally
            {
                signIn.Service.Refuse = false;
            }

            Assert.Single(messages);
            Assert.Equal(CResultFM.RESULT_WF_PUSH_FILE_INNER_FAILED, CResultCommon.GetApiCode(result));
            Assert.True(CResultCommon.GetErrorLevel(result) >= CResultCommon.LEVEL_ERROR);
            Assert.Equal(string.Empty, CResultCommon.GetIndicateMessage(result));
            Assert.Equal(0, DWDIWebAPIOperation.RecordTrueAuthencation(IntPtr.Zero));
            Assert.DoesNotContain(fx.List("guardedPublicDrawer-3"), n => n.name == "Invoice");
            Assert.Empty(stagedFiles());
        }
    }
}
