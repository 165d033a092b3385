namespace Tests
{
    using System;
    using System.IO;
    using TalviTec.SymeDor.Plugin;
    using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;
    using Xunit;

    /// <summary>
    /// Rules of DocInfoEntry's shared pieces: control characters in list input, file deletion.
    /// </summary>
    public class DocInfoEntryFoundationTests
    {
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
    }
}
