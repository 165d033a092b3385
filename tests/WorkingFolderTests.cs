/*
 * Integration tests for the Working Folder client. WorkingFolderStandIn starts
 * WorkingFolderServer.exe under mono on a free loopback port, gives it a temporary data folder,
 * and writes the retry settings that the client reads from the ExtDWDI registry key.
 * WorkingFolderServerFixture adds its own sign-in server and gets a bearer token through the
 * authorization-code grant, so WorkingFolderServerTests can call WFServer directly with the
 * CheckInfo built by Check(). WorkingFolderTests drives WFOperation instead; that layer signs in
 * by itself and shows forms, which its tests answer from a background thread. Both classes check
 * results through List and through the server's data folder.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text.RegularExpressions;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder;
    using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIForms;
    using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;
    using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.Classes;
    using Microsoft.Win32;
    using SignInService;
    using Xunit;

    /// <summary>
    /// The Working Folder stand-in on a free port, checking bearer tokens with a sign-in stand-in,
    /// with an empty data folder of its own.
    /// </summary>
    public class WorkingFolderStandIn : IDisposable
    {
        public const string ExtKey = @"SOFTWARE\DRAVONOR\SymeDor Document Information Entry\ExtDWDI";
        private Process server;
        /// <summary>
        /// DataDir is passed to the server process as its storage root, and WorkDir holds test
        /// inputs, downloads and the client log; each gets a fresh GUID name, so two fixtures do
        /// not share a folder.
        /// </summary>
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "wf-" + Guid.NewGuid().ToString("N"));
        public readonly string WorkDir = Path.Combine(Path.GetTempPath(), "wfwork-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Base address with a trailing slash; it is set only after the server reports that it is
        /// listening, and it is null before Start.
        /// </summary>
        public string Server { get; private set; }

        /// <summary>
        /// Bearer token handed in CheckInfo; null lets the client take the sign-in's token.
        /// </summary>
        public string Token { get; protected set; }

        public CommunicationOptions Options
        {
            // Each call builds a new options object, with logging under WorkDir and both timeouts
            // at 30000, so a test that changes its copy does not affect other tests.
            get { return new CommunicationOptions { logFlag = true, logPath = WorkDir + "|wf_", loginTimeOut = 30000, operationTimeOut = 30000 }; }
        }

        /// <summary>
        /// Starts the server once, checking tokens with the sign-in service at signInUrl.
        /// </summary>
        public void Start(string signInUrl)
        {
            // xUnit builds WorkingFolderTests anew for every test, and its constructor calls Start
            // each time; this guard keeps a single server process per fixture.
            if (server != null)
            {
                return;
            }
            Directory.CreateDirectory(WorkDir);
            // WorkingFolderServer.exe is looked up in the folder of the assembly that holds
            // WFServer.
            string outDir = Path.GetDirectoryName(new Uri(typeof(WFServer).Assembly.CodeBase).LocalPath);
            int port = FreePort();
            // The arguments are the port, the quoted data folder and the user-info endpoint;
            // signInUrl must end with a slash so that the appended api/userinfo forms a proper
            // path.
            server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(outDir, "WorkingFolderServer.exe") + "\" " + port + " \"" + DataDir + "\" " + signInUrl + "api/userinfo")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Blocks until the server's first output line arrives; anything other than listening
            // fails the fixture, so no test runs against a server that is not ready.
            Assert.Equal("listening", server.StandardOutput.ReadLine());
            Server = "http://127.0.0.1:" + port + "/";
            // WorkingFolderServerTests.AServerBusyUploadIsRetriedAsConfigured counts on
            // RETRY_TIMES 2, which gives an upload three tries, and RETRY_INTERVAL 50.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ExtKey))
            {
                key.SetValue("RETRY_TIMES", 2, RegistryValueKind.DWord);
                key.SetValue("RETRY_INTERVAL", 50, RegistryValueKind.DWord);
            }
        }

        public CheckInfo Check()
        {
            // A new CheckInfo is built on every call, so AnExpiredTokenAsksForANewSignIn can
            // overwrite accessToken without touching other tests; the cabinet is always cab1.
            return new CheckInfo { baseUrl = Server, cabinetId = "cab1", accessToken = Token };
        }

        /// <summary>
        /// A seeded drawer of the stand-in's cabinet.
        /// </summary>
        public DWDIUrlInfo Drawer(string id, bool efsm = false)
        {
            // The base URL is passed without its trailing slash, and the efsm flag is passed
            // through for the evidence-drawer tests.
            return new DWDIUrlInfo(Server.TrimEnd('/'), "cab1", id, string.Empty, efsm);
        }

        public string NewFile(string name, string text)
        {
            // Each file gets its own GUID subfolder, so repeated names such as busy.txt or c.txt
            // do not overwrite each other; the file name itself stays as given, and the upload
            // assertions depend on it.
            string path = Path.Combine(WorkDir, Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public ObjectNode[] List(string objectId, bool files = true)
        {
            ObjectNode[] nodes;
            // Lists the children of objectId through the same WFServer client the tests exercise;
            // an empty objectId lists the cabinet's drawers, as the drawer assertions show.
            new WFServer().GetObjectList2(Check(), Options, objectId, out nodes, true, files);
            // A null result becomes an empty array, so Assert.Empty and DoesNotContain also work
            // on a drawer that holds nothing.
            return nodes ?? new ObjectNode[0];
        }

        public static int FreePort()
        {
            // Port 0 makes the OS pick an unused loopback port; the listener is stopped at once so
            // that the server process or sign-in service can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public virtual void Dispose()
        {
            // If Start never ran there is nothing to clean up, because WorkDir is only created
            // there.
            if (server != null)
            {
                server.Kill();
                // Waiting for the process to exit before deleting the folders lets the killed
                // server release its files in DataDir.
                server.WaitForExit();
                Directory.Delete(DataDir, true);
                Directory.Delete(WorkDir, true);
            }
        }
    }

    /// <summary>
    /// The stand-in with a sign-in service of its own and a token got from it with the
    /// authorization-code grant, for calling WFServer directly.
    /// </summary>
    public sealed class WorkingFolderServerFixture : WorkingFolderStandIn
    {
        /// <summary>
        /// The sign-in server gets its own free port and a single user account.
        /// </summary>
        private readonly SignInServer signIn = new SignInServer(FreePort(), "user01", "Yamada", "Taro");

        public WorkingFolderServerFixture()
        {
            // The sign-in must be running first, because Start hands its URL to the Working Folder
            // server for token checks.
            signIn.Start();
            Start(signIn.Url);
            const string redirect = "http://127.0.0.1/wftests";
            HttpWebRequest authorize = (HttpWebRequest)WebRequest.Create(signIn.Url + "authorize?response_type=code&client_id=wftests&redirect_uri=" + Uri.EscapeDataString(redirect));
            // Redirects are not followed, since nothing listens on the redirect URI; the code is
            // read from the Location header of the redirect reply itself.
            authorize.AllowAutoRedirect = false;
            string code;
            using (WebResponse response = authorize.GetResponse())
            {
                // The captured code runs from code= up to the next & or the end of the header.
                code = Regex.Match(response.Headers["Location"], "code=([^&]+)").Groups[1].Value;
            }
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // The code is exchanged in a form-encoded POST that repeats the same client_id and
                // redirect_uri as the authorize step.
                string reply = client.UploadString(signIn.Url + "token", "grant_type=authorization_code&client_id=wftests&code=" + code + "&redirect_uri=" + Uri.EscapeDataString(redirect));
                // The token is matched out of the JSON reply by pattern rather than parsed; it
                // becomes Token, and so every Check() in WorkingFolderServerTests carries it.
                Token = Regex.Match(reply, "\"access_token\":\"([^\"]+)\"").Groups[1].Value;
            }
        }

        public override void Dispose()
        {
            // The Working Folder server is stopped before the sign-in, because it relies on the
            // sign-in for token checks.
            base.Dispose();
            signIn.Stop();
        }
    }

    /// <summary>
    /// The WFServer calls the plug-in's jobs rest on, against the stand-ins. They share the sign-in
    /// collection with the plug-in's tests, which use the same ExtDWDI key: Mono's registry loses
    /// values and drops open keys when two threads of a process use one key at once.
    /// </summary>
    [Collection("SignIn")]
    public class WorkingFolderServerTests : IClassFixture<WorkingFolderServerFixture>
    {
        private readonly WorkingFolderServerFixture fx;

        public WorkingFolderServerTests(WorkingFolderServerFixture fixture)
        {
            fx = fixture;
        }

        [Fact]
        public void FolderCallsListReadCreateAndMove()
        {
            WFServer server = new WFServer();
            CommunicationOptions options = fx.Options;
            string first, second;
            // A random suffix keeps these folders apart from those of other tests, because the
            // whole class shares one data folder.
            string name = "m-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            server.CreateFolder(fx.Check(), options, "publicDrawer-1", name, out first);
            server.CreateFolder(fx.Check(), options, "publicDrawer-1", name + "-2", out second);
            FolderProperty[] folderProp;
            server.GetFolderProperty(fx.Check(), options, first, out folderProp);
            Assert.Equal("publicDrawer-1", folderProp[0].drawerID);

            // Moves second into first; afterwards first holds exactly one child, the moved folder,
            // and the drawer no longer lists it.
            server.MoveObject(fx.Check(), options, second, first);
            Assert.Equal(name + "-2", fx.List(first).Single().name);
            Assert.DoesNotContain(fx.List("publicDrawer-1"), n => n.uri == second);

            // An empty id lists the drawers; Group must not appear among them, and Reference must
            // be read-only.
            ObjectNode[] drawers = fx.List(string.Empty);
            Assert.DoesNotContain(drawers, n => n.name == "Group");
            Assert.False(drawers.Single(n => n.name == "Reference").writable);
            // Creating a folder in publicDrawer-2 fails with the COMException code checked below.
            COMException denied = Assert.Throws<COMException>(() => server.CreateFolder(fx.Check(), options, "publicDrawer-2", "x", out first));
            Assert.Equal(unchecked((int)0x80082013), denied.ErrorCode);
        }

        [Fact]
        public void DocumentCallsDownloadLockAndThumbnail()
        {
            WFServer server = new WFServer();
            CommunicationOptions options = fx.Options;
            string uri;
            string source = fx.NewFile("doc.txt", "content of doc");
            // Uploads into publicDrawer-1; the returned uri identifies the new document for every
            // call that follows.
            server.UploadFile(fx.Check(), options, "publicDrawer-1", new FileProperty { saveBehavior = "rename" }, source, false, out uri);

            FileProperty[] prop;
            server.GetFileProperty(fx.Check(), options, uri, out prop);
            Assert.Equal("doc.txt", prop[0].name);
            // 14 is the byte length of the ASCII text "content of doc".
            Assert.Equal(14u, prop[0].fileSize);
            Assert.True(prop[0].writable);

            // Locking sets lockedByName and unlocking clears it again; each change is checked with
            // a fresh property read.
            server.LockFile(fx.Check(), options, uri);
            server.GetFileProperty(fx.Check(), options, uri, out prop);
            Assert.False(string.IsNullOrEmpty(prop[0].lockedByName));
            server.UnLockFile(fx.Check(), options, uri);
            server.GetFileProperty(fx.Check(), options, uri, out prop);
            Assert.True(string.IsNullOrEmpty(prop[0].lockedByName));

            string target = Path.Combine(fx.WorkDir, Guid.NewGuid().ToString("N") + ".txt");
            string newName;
            // The target is a new file name in WorkDir, so the text read back can only come from
            // this download.
            server.DownloadFile(fx.Check(), options, uri, target, false, out newName);
            Assert.Equal("content of doc", File.ReadAllText(target));

            IntPtr thumbnail;
            // The handle returned by GetThumbnail is read as a GDI bitmap, and its width is
            // checked.
            server.GetThumbnail(fx.Check(), options, uri, "S", out thumbnail);
            using (System.Drawing.Image image = System.Drawing.Image.FromHbitmap(thumbnail))
            {
                Assert.True(image.Width > 0);
            }

            // Download with delete: locks, downloads, unlocks and removes the document.
            server.DownloadFile(fx.Check(), options, uri, target, true, out newName);
            Assert.DoesNotContain(fx.List("publicDrawer-1"), n => n.uri == uri);
        }

        [Fact]
        public void AServerBusyUploadIsRetriedAsConfigured()
        {
            WFServer server = new WFServer();
            CommunicationOptions options = fx.Options;
            string uri;
            // The test writes a busy count into the server's data folder; a count of two fits
            // within the three tries, so this upload still succeeds and returns a document uri.
            File.WriteAllText(Path.Combine(fx.DataDir, "busy"), "2");
            server.UploadFile(fx.Check(), options, "publicDrawer-1", new FileProperty { saveBehavior = "rename" }, fx.NewFile("busy.txt", "b"), false, out uri);
            Assert.StartsWith("document-", uri);

            // RETRY_TIMES = 2: three tries, then the busy code.
            File.WriteAllText(Path.Combine(fx.DataDir, "busy"), "3");
            COMException busy = Assert.Throws<COMException>(() =>
                server.UploadFile(fx.Check(), options, "publicDrawer-1", new FileProperty { saveBehavior = "rename" }, fx.NewFile("busy.txt", "b"), false, out uri));
            // The error code the client raises once its tries run out.
            Assert.Equal(-2146951146, busy.ErrorCode);
        }

        [Fact]
        public void AnExpiredTokenAsksForANewSignIn()
        {
            CheckInfo info = fx.Check();
            // Only this copy carries the rejected token; the call throws with the code below
            // instead of returning a listing.
            info.accessToken = "expired-token";
            ObjectNode[] nodes;
            COMException ex = Assert.Throws<COMException>(() =>
                new WFServer().GetObjectList(info, fx.Options, "publicDrawer-1", out nodes));
            Assert.Equal(unchecked((int)0x80082043), ex.ErrorCode);
        }
        [Fact]
        public void ATooLongFolderNameIsRefusedBeforeSending()
        {
            string folderId;
            COMException tooLong = Assert.Throws<COMException>(() =>
                new WFServer().CreateFolder(fx.Check(), fx.Options, "publicDrawer-1", new string('x', 256), out folderId));
            Assert.Equal(-2147221298, tooLong.ErrorCode);
        }
    }

    /// <summary>
    /// The Working Folder plug-in (WFOperation) and the WFServer calls it rests on. It signs in
    /// through AuthMgr's one server object of the process, so it shares the "SignIn" collection.
    /// </summary>
    [Collection("SignIn")]
    public class WorkingFolderTests : IClassFixture<WorkingFolderStandIn>
    {
        private readonly WorkingFolderStandIn fx;
        private readonly SignInStandIn signIn;

        /// <summary>
        /// Points the plug-in's SERVER setting at the stand-in and signs in as the plug-in does.
        /// </summary>
        public WorkingFolderTests(WorkingFolderStandIn fixture, SignInStandIn signIn)
        {
            // Runs before every test; Start launches the server only on the first call and gives
            // it the collection's sign-in service for token checks.
            fx = fixture;
            this.signIn = signIn;
            fx.Start(signIn.Service.Url);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(WorkingFolderStandIn.ExtKey))
            {
                // SERVER points WFOperation at this server's base URL.
                key.SetValue("SERVER", fx.Server);
            }
            WFOperation.LogFolderPath = fx.WorkDir;
            // A result of 0 means the sign-in succeeded; because this runs before each test, a
            // test that signs out does not leave later tests signed out.
            Assert.Equal(0, DWDIWebAPIOperation.RecordTrueAuthencation(IntPtr.Zero));
        }

        /// <summary>
        /// OnForm sets this on the form's thread, and FormDone reads it on the test thread after
        /// the modal call returns; each test gets a new instance, so it starts out null.
        /// </summary>
        private Exception formError;

        /// <summary>
        /// Runs an action on the first open form of type T once it shows (the test thread is
        /// blocked in that form's modal loop meanwhile). A failing action closes the form; FormDone
        /// rethrows its exception.
        /// </summary>
        private void OnForm<T>(Action<T> action, string typeName = null) where T : Form
        {
            // A background thread polls up to 200 times, 100 ms apart, for a visible form of type
            // T whose type name matches typeName when one is given; if no form shows, the thread
            // ends without running the action, and as a background thread it does not keep the
            // process alive.
            new Thread(() =>
            {
                for (int i = 0; i < 200; i++)
                {
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (typeName == null || f.GetType().Name == typeName));
                    if (form != null)
                    {
                        // A short wait lets the form finish loading before the action touches it.
                        Thread.Sleep(300);
                        // Invoke runs the action on the form's UI thread, because WinForms
                        // controls are used from the thread that owns them.
                        form.Invoke(new Action(() =>
                        {
                            try
                            {
                                action(form);
                            }
                            catch (Exception ex)
                            {
                                formError = ex;
                                // Closing the form ends the modal call the test thread is blocked
                                // in, so a failed assertion surfaces through FormDone instead of
                                // hanging the test.
                                form.Close();
                            }
                        }));
                        return;
                    }
                    Thread.Sleep(100);
                }
            }) { IsBackground = true }.Start();
        }

        private void FormDone()
        {
            if (formError != null)
            {
                // Rethrows the action's failure on the test thread so that xUnit reports it; call
                // this only after the modal call has returned.
                throw formError;
            }
        }

        [Fact]
        public void SelectWFFolderReturnsTheChosenDrawer()
        {
            // The action is queued before SelectWFFolder because that call blocks while the
            // address tree is showing.
            OnForm<DWDIWFAddressTreeForm>(form =>
            {
                TreeView tree = form.Controls.OfType<TreeView>().Single();
                TreeNode cabinet = tree.Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Cabinet 1", cabinet.Text);
                // Once expanded, the cabinet lists its drawers in the order Evidence, Reference,
                // Shared; the action picks Shared and clicks the accept button.
                cabinet.Expand();
                string[] drawers = cabinet.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                Assert.Equal(new[] { "Evidence", "Reference", "Shared" }, drawers);
                tree.SelectedNode = cabinet.Nodes.Cast<TreeNode>().Single(n => n.Text == "Shared");
                form.AcceptButton.PerformClick();
            });
            DWDIUrlInfo urlInfo;
            new WFOperation().SelectWFFolder(out urlInfo, IntPtr.Zero);
            FormDone();
            Assert.NotNull(urlInfo);
            // Shared comes back as publicDrawer-1 in cab1 and is not an evidence drawer.
            Assert.Equal("cab1", urlInfo.CabinetID);
            Assert.Equal("publicDrawer-1", urlInfo.FolderID);
            Assert.False(urlInfo.IsEfsmPublicDrawer);
        }

        [Fact]
        public void LogoutAfterConfirmationSignsOut()
        {
            Assert.True(WFOperation.IsLogin);
            // The confirmation box is found by the type name MessageBoxForm and answered with its
            // OK button.
            OnForm<Form>(box => box.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK || b.Text == "OK").PerformClick(), "MessageBoxForm");
            new WFOperation().Logout(fx.Drawer("publicDrawer-1"));
            FormDone();
            // Both the plug-in's login flag and the Web API layer's credibility flag must be
            // cleared.
            Assert.False(WFOperation.IsLogin);
            Assert.False(DWDIWebAPIOperation.UserIsCredible);
        }

        [Fact]
        public void AnAccessTokenTheServerRefusesIsRenewedOnce()
        {
            // The current token is revoked at the sign-in; the listing below still succeeds, and
            // the token held afterwards differs, which shows the client got a new one.
            string token = AuthManager.GetToken(false);
            signIn.Revoke(token);
            Assert.Contains(fx.List(string.Empty), n => n.name == "Shared");
            Assert.NotEqual(token, AuthManager.GetToken(false));
        }

        [Fact]
        public void PushFileToWFCreatesTheMissingFoldersAndUploads()
        {
            string top = "in-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DWDIUrlInfo urlInfo = fx.Drawer("publicDrawer-1");
            List<string> files = new List<string> { fx.NewFile("a.txt", "first"), fx.NewFile("b.txt", "second") };
            string msg;
            // top\sub names two folders that do not exist yet; the call must create top, then sub
            // inside it, upload both files there and set urlInfo's FolderID to sub.
            int result = new WFOperation().PushFileToWF(ref urlInfo, top + "\\sub", files, IntPtr.Zero, null, IntPtr.Zero, out msg);
            Assert.Equal(0, result);

            ObjectNode topFolder = fx.List("publicDrawer-1").Single(n => n.name == top);
            ObjectNode sub = fx.List(topFolder.uri).Single();
            Assert.Equal("sub", sub.name);
            Assert.Equal(sub.uri, urlInfo.FolderID);
            // The names are sorted before comparing, so the test does not depend on the listing
            // order.
            Assert.Equal(new[] { "a.txt", "b.txt" }, fx.List(sub.uri).Select(n => n.name).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void EvidenceFieldsAreListedAndUploadedIntoAnEvidenceDrawer()
        {
            EvidenceSettingInfoProperty[] settings = null;
            // The evidence drawer must report six fields, with transactionAmount first.
            new WFOperation().GetEvidenceSettingInfoProperty(fx.Drawer("efsmPublicDrawer-4", true), ref settings, IntPtr.Zero);
            Assert.Equal(6, settings.Length);
            Assert.Equal("transactionAmount", settings[0].id);

            DWDIUrlInfo urlInfo = fx.Drawer("efsmPublicDrawer-4", true);
            string name = Guid.NewGuid().ToString("N") + ".txt";
            EfsmFileEvidenceInfoObject evidence = new EfsmFileEvidenceInfoObject { transactionAmount = "1200", customer = "ACME" };
            string msg;
            // A null folder path uploads straight into the drawer, with the evidence values passed
            // along.
            Assert.Equal(0, new WFOperation().PushFileToWF(ref urlInfo, null, new List<string> { fx.NewFile(name, "x") }, IntPtr.Zero, evidence, IntPtr.Zero, out msg));
            // The values are checked in the props.txt file that the server keeps under
            // DataDir/objects/<uri>, for the document found by its random name.
            string props = File.ReadAllText(Path.Combine(fx.DataDir, "objects", fx.List("efsmPublicDrawer-4").Single(n => n.name == name).uri, "props.txt"));
            Assert.Contains("transactionAmount=1200", props);
            Assert.Contains("customer=ACME", props);
        }

        /// <summary>
        /// A folder or document the push cannot make fails it with the plug-in's message for that
        /// step, shown once, and closes the progress form: a folder name the client refuses is not
        /// sent, and the server refuses a document in the read-only drawer.
        /// </summary>
        [Fact]
        public void ARefusedFolderOrUploadReportsThePluginsMessageAndClosesTheProgressForm()
        {
            DWDIUrlInfo urlInfo = fx.Drawer("publicDrawer-1");
            string msg;
            // bad:name is refused as a folder name with the plug-in's code and message, and
            // nothing whose name starts with bad is created.
            Assert.Equal(unchecked((int)0x800401CD), pushShowingMessages(ref urlInfo, "bad:name", "フォルダーを作成できませんでした。(0x800401CD)", out msg));
            Assert.DoesNotContain(fx.List("publicDrawer-1"), n => n.name.StartsWith("bad"));

            urlInfo = fx.Drawer("publicDrawer-2");
            // publicDrawer-2 refuses the upload; the test only requires a nonzero result and
            // checks that the drawer stays empty.
            Assert.NotEqual(0, pushShowingMessages(ref urlInfo, null, "文書をアップロードできませんでした。(0x80082000)", out msg));
            Assert.Empty(fx.List("publicDrawer-2"));
        }

        /// <summary>
        /// Pushes one file, closing the message boxes it shows; the one message shown is the
        /// expected one, handed back in msg, and no progress form is left open.
        /// </summary>
        private int pushShowingMessages(ref DWDIUrlInfo urlInfo, string folderPath, string expected, out string msg)
        {
            var shown = new List<string>();
            int result;
            // While the push runs, MessageBoxCloser gathers the text of each message box into
            // shown.
            using (DialogRunner.MessageBoxCloser(shown))
            {
                result = new WFOperation().PushFileToWF(ref urlInfo, folderPath, new List<string> { fx.NewFile("c.txt", "x") }, IntPtr.Zero, null, IntPtr.Zero, out msg);
            }
            Assert.Equal(expected, msg);
            // Exactly one box with the expected text must appear, so the message is shown only
            // once.
            Assert.Equal(new[] { expected }, shown);
            // A failed push must still close its progress form.
            Assert.Empty(Application.OpenForms.OfType<DWDIWFProgressForm>());
            return result;
        }

    }
}
