/*
 * These tests drive DocInfoEntry's CFunctionManager and UserConfigration the way Program.Main
 * does, against files in a folder made for each test. The constructor points the static ConstData
 * paths into a fresh temporary folder, and Dispose deletes that folder. Helpers write settings
 * with a button that files "Invoice" documents and make desk documents from a one-pixel image.
 * Another helper registers each document as the entry dialog does. Results are ulong codes read
 * with CResultCommon: error level, API code and message, with 0 meaning full success. Because the
 * paths are static, the collection must not run in parallel.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using TalviTec.SymeDor.Plugin.DocInfoEntry;
    using Xunit;

    /// <summary>
    /// Runs alone: the tests set the program's settings paths, and registration ends the desk
    /// toolkit's session (its document handles) for the whole process.
    /// </summary>
    [CollectionDefinition("DocInfoEntry functions", DisableParallelization = true)]
    public class DocInfoEntryFunctionCollection
    {
    }

    /// <summary>
    /// DocInfoEntry's verbs as Program.Main runs them through CFunctionManager: button import,
    /// button delete and one-step registration. Each test has its own settings folder.
    /// </summary>
    [Collection("DocInfoEntry functions")]
    public class DocInfoEntryFunctionTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each test instance, which xUnit
        /// makes per test, gets a folder of its own.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "dwdi-" + Guid.NewGuid().ToString("N"));

        public DocInfoEntryFunctionTests()
        {
            useProductFolder(root);
        }

        /// <summary>
        /// Points the program's settings, temporary and log paths into a folder of the test.
        /// </summary>
        internal static void useProductFolder(string root)
        {
            // ConstData is static, so these paths must be set before any CFunctionManager or
            // UserConfigration is used. Only root is created here, not the Temp or Logs folders.
            ConstData.ProductPath = root;
            ConstData.UserConfigPath = Path.Combine(root, "dwdiini.xml");
            ConstData.TempPath = Path.Combine(root, "Temp");
            ConstData.PreViewPath = Path.Combine(root, "Temp", "PreView");
            ConstData.OCRPath = Path.Combine(root, "Temp", "OCR");
            ConstData.CsvPath = Path.Combine(root, "Temp", "CSV");
            ConstData.LogPath = Path.Combine(root, "Logs");
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// A settings file holding one button "Clone1" that files "Invoice" documents into a folder.
        /// </summary>
        internal static UserConfigration settingsWithButton(string buttonName, string rootFolder)
        {
            var settings = new UserConfigration();
            // The default settings give a full list of document types; slot 5 is renamed to
            // "Invoice". RegistrationRefusesMissingValuesAndFolders changes the same slot through
            // dt[5].
            settings.CreateDefaultSettingFromCode();
            DocType invoice = settings.Config.dt[5];
            invoice.StrDocTypeName = "Invoice";
            invoice.ai[0].StrAttributeName = "Customer";
            invoice.ai[0].IAttributeType = AttributeValueInfo.ATTRIBUTE_TEXT;
            // The folder rule uses the document-type name label, so documents go into a subfolder
            // "Invoice". The file rule names each file after its Customer value, for example a
            // customer X gives X.xdw.
            invoice.SortDlrRule.dr[0] = new DetailRule { bIsDetailRule = true, StrDetailRule = Constants.strDocTypeNameLabel };
            invoice.SortFileRule.dr[0] = new DetailRule { bIsDetailRule = true, StrDetailRule = "Customer" };
            // CSV output makes a .csv appear beside each placed document, as
            // OneStepRegistrationNamesAndPlacesTwoDocuments expects.
            invoice.BIsCsvOutput = true;
            // NotPreviewDocument is what OneStepRegistrationNamesAndPlacesTwoDocuments checks
            // after InitUserConfig, so the button registers without preview.
            settings.Config.ButtonInformations.Add(new ButtonInformation(buttonName)
            {
                SelectDocumentTypeName = "Invoice",
                RootFolder = rootFolder,
                NotPreviewDocument = true,
            });
            return settings;
        }

        private static UserConfigration readSettings()
        {
            var settings = new UserConfigration();
            // ReadUserConfig returns 0 on success; anything else fails the test here, before its
            // assertions.
            Assert.Equal(0UL, settings.ReadUserConfig(ConstData.UserConfigPath));
            return settings;
        }

        [Fact]
        public void ImportOfGoodProfileWritesButtonAndItsDocumentType()
        {
            string profile = Path.Combine(root, "profile.xml");
            // The profile is written outside dwdiini.xml, so a button found there afterwards can
            // only have come from the import.
            settingsWithButton("Clone1", @"/data/invoices").WriteUserConfig(profile);

            // The error file name is taken relative to the first argument, root, as the checks on
            // Path.Combine(root, "error.txt") show.
            ulong result = new CFunctionManager().ImportSettings(root, "Clone1", profile, "error.txt", "1");

            Assert.Equal(0, CResultCommon.GetErrorLevel(result));
            Assert.False(File.Exists(Path.Combine(root, "error.txt")));
            UserConfigration local = readSettings();
            ButtonInformation button = local.Config.ButtonInformations.Single();
            Assert.Equal("Clone1", button.ButtonName);
            Assert.Equal(@"/data/invoices", button.RootFolder);
            Assert.Contains(local.Config.dt, d => d.StrDocTypeName == "Invoice" && d.ai[0].StrAttributeName == "Customer");
        }

        /// <summary>
        /// A profile without the button, or no profile at all, is refused with its own result,
        /// the error file gets the message and dwdiini.xml keeps no such button.
        /// </summary>
        [Fact]
        public void ImportOfProfileWithOtherNameOrNoProfileFails()
        {
            string profile = Path.Combine(root, "profile.xml");
            settingsWithButton("Clone1", root).WriteUserConfig(profile);

            // The profile holds "Clone1" but "Clone2" is asked for, so the import must fail on the
            // name.
            ulong result = new CFunctionManager().ImportSettings(root, "Clone2", profile, "error.txt", "1");

            Assert.NotEqual(0, CResultCommon.GetErrorLevel(result));
            Assert.Equal(CResultFM.RESULT_IMPORT_NAME_NOT_MATCH, CResultCommon.GetApiCode(result));
            // The error file holds exactly the message carried by the result, nothing more.
            Assert.Equal(CResultCommon.GetIndicateMessage(result), File.ReadAllText(Path.Combine(root, "error.txt")));
            Assert.DoesNotContain(readSettings().Config.ButtonInformations, b => b.ButtonName == "Clone2");

            // A second error file name keeps this check apart from the file the first failure
            // wrote.
            result = new CFunctionManager().ImportSettings(root, "Clone1", Path.Combine(root, "none.xml"), "error2.txt", "1");
            Assert.Equal(CResultFM.RESULT_IMPORT_FILE_NOT_EXIST, CResultCommon.GetApiCode(result));
            Assert.True(File.Exists(Path.Combine(root, "error2.txt")));
        }

        [Fact]
        public void DeleteOfButtonLeavesTheOthers()
        {
            UserConfigration settings = settingsWithButton("Clone1", root);
            settings.Config.ButtonInformations.Add(new ButtonInformation("Clone2"));
            settings.WriteUserConfig(ConstData.UserConfigPath);

            // A fresh UserConfigration is enough because the delete works on the file at
            // ConstData.UserConfigPath, as the read-back below shows.
            new UserConfigration().DeleteButtonInformation("Clone1");

            Assert.Equal(new[] { "Clone2" }, readSettings().Config.ButtonInformations.Select(b => b.ButtonName));
        }

        /// <summary>
        /// Two documents carrying a customer are copied into the folder of their document type and
        /// named by the customer; the copies carry the document type, a CSV lies beside each, and
        /// the originals stay.
        /// </summary>
        [Fact]
        public void OneStepRegistrationNamesAndPlacesTwoDocuments()
        {
            string source = Path.Combine(root, "source");
            string target = Path.Combine(root, "target");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);
            settingsWithButton("Clone1", target).WriteUserConfig(ConstData.UserConfigPath);
            // Two different customers give two different file names, so neither copy is
            // renumbered.
            var files = new List<string> { makeDocument(source, "scan1", "ACME"), makeDocument(source, "scan2", "Globex") };

            var functionManager = new CFunctionManager();
            // The order Init, then InitUserConfig, then StartOneButtonRegistration is the order
            // Program.Main uses. Each step must succeed before the next.
            Assert.Equal(0, CResultCommon.GetErrorLevel(functionManager.Init(source, files)));
            Assert.Equal(0, CResultCommon.GetErrorLevel(functionManager.InitUserConfig("Clone1")));
            Assert.True(functionManager.UserConfigration().Config.NotPreviewDocument);
            Assert.Equal(0UL, functionManager.StartOneButtonRegistration(null));

            string folder = Path.Combine(target, "Invoice");
            // Sorted names pair each .xdw with its .csv; any other file in the type folder fails
            // the test.
            Assert.Equal(new[] { "ACME.csv", "ACME.xdw", "Globex.csv", "Globex.xdw" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
            // The document-type attribute is looked up by the name held in the program's
            // resources, so the test follows the same name the program writes.
            Assert.Equal("Invoice", readAttribute(Path.Combine(folder, "Globex.xdw"), TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.documentType));
            Assert.Contains("Globex", File.ReadAllText(Path.Combine(folder, "Globex.csv")));
            // Registration copies: both source documents must still exist.
            Assert.True(files.All(File.Exists));
            // The log folder must hold a single file of three lines after one registration.
            Assert.Equal(3, File.ReadAllLines(Directory.GetFiles(ConstData.LogPath).Single()).Length);
        }

        /// <summary>
        /// Start-up takes the folder's documents when no file is given; a folder without any, or a
        /// missing file, stops the start (level 7 and up), while an unsupported file is only noted.
        /// </summary>
        [Fact]
        public void StartUpChecksTheGivenDocuments()
        {
            string source = Path.Combine(root, "source");
            Directory.CreateDirectory(source);
            string note = Path.Combine(source, "note.txt");
            File.WriteAllText(note, "x");

            // An empty list makes Init look at the folder itself. It holds only note.txt, which is
            // not a document, so there are no files to take.
            ulong result = new CFunctionManager().Init(source, new List<string>());
            Assert.Equal(CResultFM.RESULT_NO_FILES_IN_THE_FOLDER, CResultCommon.GetApiCode(result));
            Assert.True(CResultCommon.GetErrorLevel(result) >= CResultCommon.LEVEL_ERROR);

            result = new CFunctionManager().Init(source, new List<string> { Path.Combine(source, "gone.xdw") });
            Assert.Equal(CResultFM.RESULT_SELECT_FILE_NOT_EXIST, CResultCommon.GetApiCode(result));
            Assert.True(CResultCommon.GetErrorLevel(result) >= CResultCommon.LEVEL_ERROR);

            string document = makeDocument(source, "scan1", "ACME");
            // One good document next to the unsupported note still starts up; the note only lowers
            // the result to the information level.
            result = new CFunctionManager().Init(source, new List<string> { document, note });
            Assert.Equal(CResultFM.RESULT_NOSUPPORT_FILE, CResultCommon.GetApiCode(result));
            Assert.Equal(CResultCommon.LEVEL_INFO, CResultCommon.GetErrorLevel(result));
        }

        /// <summary>
        /// Registration as the entry dialog calls it: a required attribute without a value and a
        /// missing destination folder are refused and place nothing.
        /// </summary>
        [Fact]
        public void RegistrationRefusesMissingValuesAndFolders()
        {
            string source = Path.Combine(root, "source");
            string target = Path.Combine(root, "target");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);
            UserConfigration settings = settingsWithButton("Clone1", target);
            // The Customer attribute is made required, so the second document, made without a
            // customer, must be refused with a warning.
            settings.Config.dt[5].ai[0].BRequiredInput = true;
            // The folder "gone" is never created, so Clone2's destination does not exist.
            settings.Config.ButtonInformations.Add(new ButtonInformation("Clone2") { SelectDocumentTypeName = "Invoice", RootFolder = Path.Combine(root, "gone") });
            settings.WriteUserConfig(ConstData.UserConfigPath);
            var files = new List<string> { makeDocument(source, "scan1", "ACME"), makeDocument(source, "scan2", null) };

            List<ulong> results = registerEach(source, files, "Clone1");

            Assert.Equal(0UL, results[0]);
            Assert.Equal(CResultFM.RESULT_NOINPUT_PROP_WARN, CResultCommon.GetApiCode(results[1]));
            // Only the first document is placed; the refused one leaves no file behind.
            Assert.Equal(new[] { "ACME.xdw" }, Directory.GetFiles(Path.Combine(target, "Invoice"), "*.xdw").Select(Path.GetFileName));

            // One document is enough to show that Clone2's missing folder refuses registration.
            ulong result = registerEach(source, files.Take(1).ToList(), "Clone2")[0];
            Assert.Equal(CResultFM.RESULT_SELECT_DIR_NOT_EXIST, CResultCommon.GetApiCode(result));
            Assert.True(CResultCommon.GetErrorLevel(result) >= CResultCommon.LEVEL_ERROR);
        }

        /// <summary>
        /// A desk tray takes the documents without folder rules; a name it already holds is
        /// numbered and noted, and a tray that is not there is refused.
        /// </summary>
        [Fact]
        public void TrayRegistrationNotesRenamedFilesAndRefusesMissingTray()
        {
            string source = Path.Combine(root, "source");
            string tray = Path.Combine(root, "Trays", "Office");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(tray);
            UserConfigration settings = settingsWithButton("Clone1", root);
            ButtonInformation button = settings.Config.ButtonInformations[0];
            // With a tray as destination, the folder and file rules are not used; the tray is
            // given by a folder path.
            button.RegistDestination = RegistTo.TRAY;
            button.RegistTrayInfomation = new TrayInformation { TrayID = tray, Name = "Office" };
            settings.Config.ButtonInformations.Add(new ButtonInformation("Clone2")
            {
                SelectDocumentTypeName = "Invoice",
                RegistDestination = RegistTo.TRAY,
                RegistTrayInfomation = new TrayInformation { TrayID = Path.Combine(root, "Trays", "Gone"), Name = "Gone" },
            });
            settings.WriteUserConfig(ConstData.UserConfigPath);
            // Both documents carry the same customer, so the second one's name collides with the
            // first in the tray.
            var files = new List<string> { makeDocument(source, "scan1", "ACME"), makeDocument(source, "scan2", "ACME") };

            List<ulong> results = registerEach(source, files, "Clone1");
            Assert.Equal(0UL, results[0]);
            Assert.Equal(CResultFM.RESULT_TRAY_CHANGE_NAME, CResultCommon.GetApiCode(results[1]));
            Assert.Equal(CResultCommon.LEVEL_INFO, CResultCommon.GetErrorLevel(results[1]));
            // Clone2's tray folder is never created, so the first document already fails.
            Assert.Equal(CResultFM.RESULT_TRAY_NOT_FOUND, CResultCommon.GetApiCode(registerEach(source, files, "Clone2")[0]));
            // Ordering by length puts the plain name first; the numbered name is longer and must
            // still start with the same customer and end in .xdw.
            Assert.Collection(Directory.GetFiles(tray, "*.xdw").Select(Path.GetFileName).OrderBy(n => n.Length),
                name => Assert.Equal("ACME.xdw", name), name => Assert.Matches(@"^ACME.+\.xdw$", name));
        }

        /// <summary>
        /// Registers each document as the entry dialog does: its own values, the button's type.
        /// </summary>
        internal static List<ulong> registerEach(string source, List<string> files, string buttonName)
        {
            var functionManager = new CFunctionManager();
            // Init and InitUserConfig results are not checked here, so a wrong button or source
            // shows up only in the results returned for each document.
            functionManager.Init(source, files);
            functionManager.InitUserConfig(buttonName);
            var results = new List<ulong>();
            for (int index = 0; index < files.Count; index++)
            {
                var properties = new List<PropertyInfo>();
                // ReadDocumentProperties fills the list with this document's own attribute values.
                // RegistDocument then files them with the fixed type "Invoice".
                Assert.Equal(0UL, functionManager.ReadDocumentProperties(index, "Invoice", ref properties));
                results.Add(functionManager.RegistDocument(index, "Invoice", properties));
            }
            return results;
        }

        /// <summary>
        /// A document made by the desk from a one-pixel image, with a customer attribute.
        /// </summary>
        internal static string makeDocument(string folder, string name, string customer)
        {
            string image = Path.Combine(folder, name + ".bmp");
            using (var bitmap = new System.Drawing.Bitmap(1, 1))
            {
                // A one-pixel bitmap is the smallest image the desk can turn into a document; it
                // is deleted once converted.
                bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            string path = Path.Combine(folder, name + ".xdw");
            var document = new CXdwDocument();
            // The desk calls report failure with a negative value, so each is asserted to be zero
            // or more.
            Assert.True(document.CreateXdwFromImageFile(image, path) >= 0);
            File.Delete(image);
            document.FilePath = path;
            // The new document is opened for update so that the attribute can be set and saved; it
            // is closed before the path is handed out.
            Assert.True(document.OpenDocument(CDocumentController.DOC_ACCESSTYPE_UPDATE) >= 0);
            document.GetDocumentInfo();
            // A null customer leaves the attribute out, which is how
            // RegistrationRefusesMissingValuesAndFolders makes a document without its required
            // value.
            if (customer != null)
            {
                Assert.True(document.SetDocumentAttribute("Customer", (int)PropType.Text, customer) >= 0);
            }
            Assert.True(document.SaveDocument() >= 0);
            document.CloseDocument();
            return path;
        }

        internal static object readAttribute(string path, string name)
        {
            var document = new CXdwDocument { FilePath = path };
            // The open and read results are not checked, and the returned type is dropped; only
            // the value is handed back for the assertion.
            document.OpenDocument(CDocumentController.DOC_ACCESSTYPE_READONLY);
            document.GetDocumentInfo();
            int type = 0;
            object value = null;
            document.GetDocumentAttributeByName(name, ref type, ref value);
            document.CloseDocument();
            return value;
        }
    }
}
