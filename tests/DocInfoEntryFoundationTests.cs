namespace Tests
{
    using System;
    using System.IO;
    using Microsoft.Win32;
    using TalviTec.SymeDor.Plugin;
    using TalviTec.SymeDor.Plugin.DocInfoEntry;
    using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;
    using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;
    using Xunit;

    /// <summary>
    /// Rules of DocInfoEntry's shared pieces: result codes and their messages, control characters
    /// in list input, file deletion and copy.
    /// </summary>
    public class DocInfoEntryFoundationTests
    {
        /// <summary>
        /// A result code packs level, module, type, detail and API value one byte each over 32 bits;
        /// a zero type means no error at all, and only the type decides IsErr.
        /// </summary>
        [Fact]
        public void ResultCodesPackTheirFieldsAndTheTypeMarksAnError()
        {
            ulong code = CResultCommon.Create(CResultCommon.LEVEL_ERROR, CResultCommon.MOD_DOCCONT, CResultCommon.TYPE_DWAPI, 5, -1);
            Assert.Equal(0x07030205FFFFFFFFul, code);
            Assert.Equal(CResultCommon.LEVEL_ERROR, CResultCommon.GetErrorLevel(code));
            Assert.Equal(CResultCommon.MOD_DOCCONT, CResultCommon.GetModuleID(code));
            Assert.Equal(5, CResultCommon.GetDetailCode(code));
            Assert.Equal(-1, CResultCommon.GetApiCode(code));
            Assert.True(CResultCommon.IsErr(code));

            Assert.Equal(0ul, CResultCommon.Create(CResultCommon.LEVEL_ERROR, CResultCommon.MOD_DOCCONT, CResultCommon.TYPE_NONE, 5, -1));
            Assert.True(CResultCommon.IsErr(CResultCommon.Create(CResultCommon.LEVEL_NONE, 0, CResultCommon.TYPE_LOCAL, 0, 0)));
            Assert.False(CResultCommon.IsErr(0xFFFF00FFFFFFFFFFul));
        }

        /// <summary>
        /// Codes built by the document and settings modules carry their module, so the message is
        /// looked up there: by detail, and for document API errors by API value too.
        /// </summary>
        [Fact]
        public void ResultCodesFindTheirModulesMessage()
        {
            Assert.Equal(0ul, CResultDC.Create(CResultCommon.ERR_NONE, CResultCommon.ERR_NONE, 5));
            ulong argument = CResultDC.Create(CResultDC.SEVERITY_ERROR, CResultDC.FACILITY_COMMON, 0);
            Assert.True(CResultCommon.IsErr(argument));
            Assert.Equal(Resources.DC_MSG_ERR_CRITICAL, CResultCommon.GetIndicateMessage(argument));
            Assert.Equal(string.Empty, CResultCommon.GetIndicateMessage(
                CResultDC.Create(CResultCommon.ERR_CRITICAL_XDW, CResultDC.DETAIL_APIERR, ComErrDefine.E_ACCESSDENIED)));
            Assert.Equal(Resources.DC_MSG_ERR_API_ACCESS, CResultCommon.GetIndicateMessage(
                CResultDC.Create(CResultCommon.ERR_CRITICAL_XDW, CResultDC.DETAIL_API_CRTXDW, ComErrDefine.E_ACCESSDENIED)));
            Assert.Equal(Resources.DC_MSG_ERR_API_INVNAME, CResultCommon.GetIndicateMessage(
                CResultDC.Create(CResultCommon.ERR_CRITICAL_PDF, CResultDC.DETAIL_API_CRTXDW, -2147024773)));

            UserConfigration settings = new UserConfigration();
            ulong empty = settings.ReadUserConfig(string.Empty);
            Assert.True(CResultCommon.IsErr(empty));
            Assert.Equal(Resources.UC_MSG_ERR_XML_CRITICAL, CResultCommon.GetIndicateMessage(empty));
            ulong missing = settings.ReadUserConfig(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "dwdiini.xml"));
            Assert.True(CResultCommon.IsErr(missing));
            Assert.Equal(Resources.UC_MSG_ERR_XML_READ, CResultCommon.GetIndicateMessage(missing));
            Assert.False(string.IsNullOrEmpty(Resources.UC_MSG_ERR_XML_READ));
        }

        /// <summary>
        /// Without its licence library and with no trial start recorded, the licence check that
        /// DocInfoEntry shares with DocInfoSearch reports a mode the program refuses to start in;
        /// a subscription ProductType in the product's and the desk's keys does not take the
        /// subscription branch that would skip it.
        /// </summary>
        [Fact]
        public void LicenceCheckRefusesWithoutLicenceLibrary()
        {
            string[] keys = { ConstData.ProductKey, ConstData.ProductDWKey, ConstData.ProductDWKey_FX };
            try
            {
                foreach (string name in keys)
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(name))
                    {
                        key.SetValue("ProductType", 2);
                    }
                    Assert.False(new InstallInfo(name).IsSubscribed);
                }
                using (var licence = new TalviTec.SymeDor.Plugin.DocInfoSearch.Common.AppLicense())
                {
                    Assert.Equal(TalviTec.SymeDor.Plugin.DocInfoSearch.Common.AppLicense.LicenseMode.Unexpected, licence.CurrentMode);
                }
            }
            finally
            {
                foreach (string name in keys)
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(name, true))
                    {
                        key?.DeleteValue("ProductType", false);
                    }
                }
            }
        }

        /// <summary>
        /// Tabs, line breaks and other control characters are found and removed; other text,
        /// full-width characters included, is kept.
        /// </summary>
        [Fact]
        public void ControlCharactersAreFoundAndRemoved()
        {
            Assert.True(Utility.IsControlCharInString("請求\t書\r\n"));
            Assert.Equal("請求書A", Utility.DeleteControlCharInString("請求\t書\r\n\u0007A"));
            Assert.False(Utility.IsControlCharInString("請求書　A-1"));
            Assert.Equal("請求書　A-1", Utility.DeleteControlCharInString("請求書　A-1"));
        }

        /// <summary>
        /// A wildcard deletes every match under the user's application data, and only there; a
        /// missing folder gives the not-found code.
        /// </summary>
        [Fact]
        public void DeleteFileDeletesMatchesOnlyUnderApplicationData()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string dir = Path.Combine(appData, "DocInfoEntryTests", Guid.NewGuid().ToString("N"));
            string outside = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory(outside);
            try
            {
                foreach (string name in new[] { "a.tmp", "bb.tmp", "c.keep" })
                {
                    File.WriteAllText(Path.Combine(dir, name), name);
                    File.WriteAllText(Path.Combine(outside, name), name);
                }

                Assert.Equal(0u, FileCtrl.DeleteFile(Path.Combine(dir, "*.tmp")));
                Assert.Equal(new[] { Path.Combine(dir, "c.keep") }, Directory.GetFiles(dir));

                Assert.Equal(0x57u, FileCtrl.DeleteFile(Path.Combine(outside, "*.tmp")));
                Assert.Equal(3, Directory.GetFiles(outside).Length);
                Assert.Equal(0u, FileCtrl.DeleteFile(Path.Combine(outside, "a.tmp")));
                Assert.False(File.Exists(Path.Combine(outside, "a.tmp")));

                Assert.Equal(0x08000002u, FileCtrl.DeleteFile(Path.Combine(dir, "missing", "x.tmp")));
            }
            finally
            {
                Directory.Delete(dir, true);
                Directory.Delete(outside, true);
            }
        }

        /// <summary>
        /// A copy onto an existing file fails unless asked to overwrite, and a failed copy is an
        /// error code; the target then stays as it was.
        /// </summary>
        [Fact]
        public void CopyFileOverwritesOnlyWhenAsked()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string source = Path.Combine(dir, "文書.pdf");
                string target = Path.Combine(dir, "copy.pdf");
                File.WriteAllText(source, "new");

                Assert.Equal(0ul, FileCtrl.CopyFile(source, target, false));
                Assert.Equal("new", File.ReadAllText(target));

                File.WriteAllText(target, "old");
                Assert.True(CResultCommon.IsErr(FileCtrl.CopyFile(source, target, false)));
                Assert.Equal("old", File.ReadAllText(target));
                Assert.Equal(0ul, FileCtrl.CopyFile(source, target, true));
                Assert.Equal("new", File.ReadAllText(target));

                Assert.True(CResultCommon.IsErr(FileCtrl.CopyFile(Path.Combine(dir, "none.pdf"), target, true)));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
