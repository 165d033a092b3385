namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;
    using TalviTec.SymeDor.Plugin.DocInfoSearch;
    using Xunit;

    /// <summary>
    /// Rules of the helpers DocInfoSearch's folder choice and CSV output rest on.
    /// </summary>
    public class DocInfoSearchFoundationTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dis-found-" + Guid.NewGuid().ToString("N"));

        public DocInfoSearchFoundationTests()
        {
            Directory.CreateDirectory(this.dir);
        }

        public void Dispose()
        {
            Directory.Delete(this.dir, true);
        }

        /// <summary>
        /// An existing absolute folder passes (0); a too long path is 1; empty, relative, missing
        /// or invalid paths are 2, as SearchFolderViewModel reads the codes.
        /// </summary>
        [Fact]
        public void FolderPathCheckSortsPathsIntoTheCallersCodes()
        {
            var check = new FolderPathUtility();
            Assert.Equal(0, check.CheckFolderPath(this.dir));
            Assert.Equal(1, check.CheckFolderPath(Path.Combine(this.dir, new string('a', 300))));
            Assert.Equal(2, check.CheckFolderPath(string.Empty));
            Assert.Equal(2, check.CheckFolderPath(null));
            Assert.Equal(2, check.CheckFolderPath("relative"));
            Assert.Equal(2, check.CheckFolderPath(Path.Combine(this.dir, "missing")));
            Assert.Equal(2, check.CheckFolderPath(this.dir + "\0x"));
        }

        /// <summary>
        /// A copy to a taken name gets " (2)", " (3)", ...; a missing source gives the code the
        /// substitution reads as file-not-found; a rename onto a taken name is refused.
        /// </summary>
        [Fact]
        public void CopyToUniqueNameAndRename()
        {
            string src = Path.Combine(this.dir, "src.xdw");
            string dst = Path.Combine(this.dir, "doc.xdw");
            File.WriteAllText(src, "x");
            File.WriteAllText(dst, "taken");

            string used;
            Assert.Equal(0u, TalviTec.SymeDor.Plugin.DocInfoSearch.Common.FileCtrl.CopyFileByUniqFileName(src, dst, out used));
            Assert.Equal(Path.Combine(this.dir, "doc (2).xdw"), used);
            Assert.Equal(0u, TalviTec.SymeDor.Plugin.DocInfoSearch.Common.FileCtrl.CopyFileByUniqFileName(src, dst, out used));
            Assert.Equal(Path.Combine(this.dir, "doc (3).xdw"), used);
            Assert.Equal("taken", File.ReadAllText(dst));

            Assert.Equal(134217730u, TalviTec.SymeDor.Plugin.DocInfoSearch.Common.FileCtrl.CopyFile(Path.Combine(this.dir, "none.xdw"), dst, true));
            Assert.NotEqual(0u, TalviTec.SymeDor.Plugin.DocInfoSearch.Common.FileCtrl.RenameFile(src, "doc.xdw"));
            Assert.Equal(0u, TalviTec.SymeDor.Plugin.DocInfoSearch.Common.FileCtrl.RenameFile(src, "new.xdw"));
            Assert.True(File.Exists(Path.Combine(this.dir, "new.xdw")));
        }

        /// <summary>
        /// Every field is quoted, inner quotes doubled, so commas, quotes and line breaks keep
        /// their column; a new writer without append replaces the file.
        /// </summary>
        [Fact]
        public void CsvWriterQuotesEveryField()
        {
            string path = Path.Combine(this.dir, "out.csv");
            File.WriteAllText(path, "old\n");
            using (var writer = new CsvWriter(path, new UTF8Encoding(false), false))
            {
                writer.WriteHeader(new List<string> { "名前", "値" }, ",");
                writer.WriteData(new List<string> { "a,b", "say \"hi\"\nbye", null }, ",");
            }

            Assert.Equal("\"名前\",\"値\"" + Environment.NewLine + "\"a,b\",\"say \"\"hi\"\"\nbye\",\"\"" + Environment.NewLine, File.ReadAllText(path));
        }
    }
}
