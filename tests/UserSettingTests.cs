namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using TalviTec.SymeDor.Plugin.DocInfoEntry;
    using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;
    using Xunit;

    /// <summary>
    /// The button settings dialog of dwdiset_config, started as Program.Main starts it after the
    /// licence check, and driven through its controls.
    /// </summary>
    [Collection("DocInfoEntry functions")]
    public class UserSettingTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "dwdi-set-" + Guid.NewGuid().ToString("N"));

        /// <summary>Texts of the message boxes the dialog showed (each closed at once).</summary>
        private readonly List<string> messages = new List<string>();

        public UserSettingTests()
        {
            ConstData.ProductPath = root;
            ConstData.UserConfigPath = Path.Combine(root, "a", "dwdiini.xml");
            Directory.CreateDirectory(Path.Combine(root, "a"));
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Shows the dialog for a button as Program.Main does, runs the steps once it is shown and
        /// closes every message box it shows, keeping the text.
        /// </summary>
        private DialogResult runDialog(string cloneName, Action<UserSetting> steps)
        {
            using (var form = new UserSetting { CloneName = cloneName })
            {
                return DialogRunner.Run(form, steps, messages);
            }
        }

        private static UserConfig read(string path)
        {
            var settings = new UserConfigration();
            Assert.Equal(0UL, settings.ReadUserConfig(path));
            return settings.Config;
        }

        private static string[] names(UserConfig config)
        {
            return config.dt.Select(d => d.StrDocTypeName).Where(n => n.Length != 0).ToArray();
        }

        /// <summary>
        /// A document type added in one button's dialog is exported and imported into a button of
        /// other settings: types whose name is there already keep their own definition, the others
        /// follow the named types (also past a free slot) with their attributes and rules.
        /// </summary>
        [Fact]
        public void ExportedDocumentTypesImportIntoAnotherButtonSkippingNamesTaken()
        {
            string exported = Path.Combine(root, "types.xml");
            DialogResult added = runDialog("Clone1", form =>
            {
                form.tabControlMain.SelectedTab = form.tabPageDocType;
                form.textBoxDocTypeName.Text = "Contract";
                form.buttonAdd.PerformClick();
                form.dataGridViewAttributes.Rows.Add("Customer", AttributeValueInfo.strAttributeType[AttributeValueInfo.ATTRIBUTE_TEXT], null, true, false);
                form.dataGridViewAttributes.Rows.Add("Kind", AttributeValueInfo.strAttributeType[AttributeValueInfo.ATTRIBUTE_LIST_FIX], "Sale,Lease", false, false);
                form.tabControlDocType.SelectedTab = form.tabPageRules;
                form.dataGridViewFileRules.Rows[0].SetValues(true, "Customer");
                form.ExportDocTypes(exported);
                form.buttonOK.PerformClick();
            });
            Assert.Equal(DialogResult.OK, added);

            // Other settings: the first type has its own attributes, the second slot is free.
            ConstData.UserConfigPath = Path.Combine(root, "b", "dwdiini.xml");
            Directory.CreateDirectory(Path.Combine(root, "b"));
            var other = new UserConfigration();
            other.CreateDefaultSettingFromCode();
            other.Config.dt[0].ai = new DocType().ai;
            other.Config.dt[0].ai[0].StrAttributeName = "Local";
            other.Config.dt[1] = new DocType();
            other.WriteUserConfig(ConstData.UserConfigPath);

            DialogResult imported = runDialog("Clone2", form =>
            {
                form.ImportDocTypes(exported);
                form.comboBoxDocType.SelectedItem = "Contract";
                form.buttonOK.PerformClick();
            });
            Assert.Equal(DialogResult.OK, imported);
            Assert.Equal(new[] { Resources.MessageExportSuccess, Resources.MessageImportSuccess }, messages);

            UserConfig config = read(ConstData.UserConfigPath);
            Assert.Equal(new[] { Resources.DOCUMENTNAME_1, Resources.DOCUMENTNAME_3, Resources.DOCUMENTNAME_4, Resources.DOCUMENTNAME_5, Resources.DOCUMENTNAME_2, "Contract" }, names(config));
            Assert.Equal(new[] { "Local" }, config.dt[0].ai.Select(a => a.StrAttributeName).Where(n => n.Length != 0));
            DocType contract = config.dt[5];
            Assert.Equal(new[] { "Customer", "Kind" }, contract.ai.Select(a => a.StrAttributeName).Where(n => n.Length != 0));
            Assert.True(contract.ai[0].BRequiredInput);
            Assert.Equal("Sale,Lease", contract.ai[1].ObjAttributeValue);
            Assert.Equal(AttributeValueInfo.ATTRIBUTE_LIST_FIX, contract.ai[1].IAttributeType);
            Assert.True(contract.SortFileRule.dr[0].bIsDetailRule);
            Assert.Equal("Customer", contract.SortFileRule.dr[0].StrDetailRule);
            Assert.Equal("Contract", config.ButtonInformations.Single(b => b.ButtonName == "Clone2").SelectDocumentTypeName);
        }

        /// <summary>
        /// OK writes the button's settings and keeps the previous file as the backup; a value past
        /// the limits of its type is refused and nothing is written.
        /// </summary>
        [Fact]
        public void SaveKeepsThePreviousSettingsAsBackupAndRefusesValuesPastTheLimits()
        {
            var settings = new UserConfigration();
            settings.CreateDefaultSettingFromCode();
            settings.WriteUserConfig(ConstData.UserConfigPath);
            byte[] before = File.ReadAllBytes(ConstData.UserConfigPath);
            string target = Path.Combine(root, "target");

            DialogResult saved = runDialog("Clone1", form =>
            {
                form.comboBoxDocType.SelectedItem = Resources.DOCUMENTNAME_2;
                form.textBoxRootFolder.Text = target;
                form.buttonOK.PerformClick();
            });
            Assert.Equal(DialogResult.OK, saved);
            Assert.Equal(before, File.ReadAllBytes(Path.Combine(root, "a", "dwdiini_old.xml")));
            ButtonInformation button = read(ConstData.UserConfigPath).ButtonInformations.Single();
            Assert.Equal("Clone1", button.ButtonName);
            Assert.Equal(Resources.DOCUMENTNAME_2, button.SelectDocumentTypeName);
            Assert.Equal(target, button.RootFolder);

            byte[] after = File.ReadAllBytes(ConstData.UserConfigPath);
            DialogResult refused = runDialog("Clone1", form =>
            {
                form.tabControlMain.SelectedTab = form.tabPageDocType;
                form.dataGridViewAttributes.Rows.Add("Note", AttributeValueInfo.strAttributeType[AttributeValueInfo.ATTRIBUTE_TEXT], new string('x', 256), false, false);
                form.buttonOK.PerformClick();
                form.Close();
            });
            Assert.Equal(DialogResult.Cancel, refused);
            Assert.Equal(new[] { string.Format(Resources.USERSETTING_MSG_VALUE_OVER, "Note") }, messages);
            Assert.Equal(after, File.ReadAllBytes(ConstData.UserConfigPath));
        }
    }
}
