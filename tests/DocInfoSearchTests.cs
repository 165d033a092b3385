namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using TalviTec.SymeDor.Plugin.DocInfoSearch;
    using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;
    using Xunit;
    using Entry = TalviTec.SymeDor.Plugin.DocInfoEntry;

    /// <summary>
    /// The DocInfoSearch window tests run alone: other tests' dialog helpers answer message boxes
    /// of every thread.
    /// </summary>
    [CollectionDefinition("DocInfoSearch windows", DisableParallelization = true)]
    public class DocInfoSearchWindows
    {
    }

    /// <summary>
    /// DocInfoSearch's jobs, through the main window as Program.Main creates it (behind the licence
    /// check), over stand-in desk documents in a folder of the test's own.
    /// </summary>
    [Collection("DocInfoSearch windows")]
    public class DocInfoSearchTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dis-" + Guid.NewGuid().ToString("N"));

        public DocInfoSearchTests()
        {
            Directory.CreateDirectory(Path.Combine(this.dir, "sub"));
            this.WriteDocument("a.xdw", Resources.DefaultDocumentTypeInvoice, 1200, "東京商事", "2026-02-10");
            this.WriteDocument(Path.Combine("sub", "b.xdw"), Resources.DefaultDocumentTypeInvoice, 3000, "大阪商事", "2026-02-20");
            this.WriteDocument("c.xdw", Resources.DefaultDocumentTypeInvoice, 500, "東京商事", "2025-05-01");
            this.WriteDocument("d.xdw", Resources.DefaultDocumentTypeQuotation, 2000, "東京商事", "2026-02-15");
            File.WriteAllText(Path.Combine(this.dir, "notes.txt"), "plain file");
        }

        public void Dispose()
        {
            Directory.Delete(this.dir, true);
        }

        /// <summary>
        /// A text condition with a control character is refused; a number must fit in an int.
        /// </summary>
        [Fact]
        public void TextAndNumberConditionsAreChecked()
        {
            var check = new CheckTextValue();
            Assert.True(check.CheckAttributeTextValue("請求書 A-1"));
            Assert.False(check.CheckAttributeTextValue("a\tb"));
            Assert.False(check.CheckAttributeTextValue(null));
            Assert.True(check.TextBoxNumberValueValidating(""));
            Assert.True(check.TextBoxNumberValueValidating("2147483647"));
            Assert.False(check.TextBoxNumberValueValidating("2147483648"));
        }

        /// <summary>
        /// A search by document type and one number condition (from 1000, no upper bound)
        /// fills the grid with the matching files of the folder and its subfolders, a PDF whose
        /// attributes DocInfoEntry wrote among them; excluding the type finds the other type's
        /// files instead. Closing the window keeps their properties in the cache.
        /// </summary>
        [Fact]
        public void SearchByTypeAndAttributeFillsTheGrid()
        {
            this.WritePdf("e.pdf", 1500);
            this.WritePdf("f.pdf", 800);
            OnOwnThread(() =>
            {
                using (DwdisMainForm form = this.OpenForm())
                {
                    this.Search(form, "1000");
                    Assert.Equal(new[] { "a.xdw", "b.xdw", "e.pdf" }, FileNames(form));

                    form.checkBoxNotInclude.Checked = true;
                    form.buttonSearch.PerformClick();
                    WaitUntil(() => form.buttonSearch.Enabled);
                    Assert.Equal(new[] { "d.xdw" }, FileNames(form));
                    form.Close();
                }

                var cache = new CacheControl();
                Assert.True(cache.ReadXML());
                Assert.Contains(cache.cacheInfo.FileInfos, info => info.getPath() == Path.Combine(this.dir, "a.xdw"));
            });
        }

        /// <summary>
        /// The CSV output holds the same rows as the grid, after its header.
        /// </summary>
        [Fact]
        public void CsvOutputHoldsTheFoundRows()
        {
            OnOwnThread(() =>
            {
                string csv = Path.Combine(this.dir, "out.csv");
                using (DwdisMainForm form = this.OpenForm())
                {
                    this.SetConditions(form, "1000");
                    this.Output(form, csv);
                }

                string[] lines = File.ReadAllLines(csv, Encoding.UTF8);
                Assert.StartsWith("\"" + ConstData.ColumnFileName.Name + "\",", lines[0]);
                Assert.Equal(new[] { "\"a.xdw\"", "\"b.xdw\"" }, lines.Skip(1).Select(l => l.Split(',')[0]).OrderBy(n => n));
            });
        }

        /// <summary>
        /// After a search and a CSV export of it, the bulk substitution opened from the
        /// window, with the attribute chosen in its list and the values typed in, changes the value
        /// once in each found file that holds it, logging one row for each.
        /// </summary>
        [Fact]
        public void SubstitutionChangesTheValueInTheFoundFiles()
        {
            OnOwnThread(() =>
            {
                using (DwdisMainForm form = this.OpenForm())
                {
                    this.Search(form, "1000");
                    this.Output(form, Path.Combine(this.dir, "out.csv"));
                    DateTime started = DateTime.Now.AddSeconds(-1);
                    bool finished = false;
                    AnswerDialogs(f =>
                    {
                        var substitution = f as SubstitutionForm;
                        if (substitution != null && substitution.comboBoxAttributeName.SelectedIndex < 0)
                        {
                            substitution.comboBoxAttributeName.SelectedItem = Resources.DefaultAttributeSuppliers;
                            Assert.True(substitution.textBoxBeforeSubstitution.Enabled);
                            substitution.textBoxBeforeSubstitution.Text = "東京商事";
                            substitution.textBoxAfterSubstitution.Text = "名古屋商事";
                            Assert.True(substitution.buttonNext.Enabled);
                            substitution.BeginInvoke(new Action(() => substitution.buttonNext.PerformClick()));
                        }
                        else if (f.GetType().Name == "MessageBoxForm" && substitution == null)
                        {
                            // The confirmation; the run's awaits come back through the form's
                            // window (a message box's loop installs Mono's context of the first
                            // window thread).
                            SynchronizationContext.SetSynchronizationContext(new WindowContext(form));
                            f.DialogResult = DialogResult.OK;
                        }
                        else if (f is OutputSubstitutionForm)
                        {
                            finished = true;
                            f.Close();
                        }
                    }, () => form.buttonSubstitution.PerformClick());
                    Assert.True(finished);

                    // The run's log: its header and one row for the one file changed.
                    string log = Directory.GetFiles(ConstData.SearchLogsPath).Single(path => File.GetLastWriteTime(path) >= started);
                    Assert.Equal(2, File.ReadAllLines(log).Length);
                }

                Assert.Contains("名古屋商事", File.ReadAllText(Path.Combine(this.dir, "a.xdw")));
                Assert.Contains("大阪商事", File.ReadAllText(Path.Combine(this.dir, "sub", "b.xdw")));
                Assert.Contains("東京商事", File.ReadAllText(Path.Combine(this.dir, "c.xdw")));
            });
        }

        /// <summary>
        /// Columns and encoding chosen in the options window change the grid's columns and
        /// the output encoding.
        /// </summary>
        [Fact]
        public void OptionsChangeColumnsAndEncoding()
        {
            OnOwnThread(() =>
            {
                using (DwdisMainForm form = this.OpenForm())
                {
                    Assert.Contains(ConstData.ColumnFileSize.Name, Headers(form));
                    AnswerDialogs(f =>
                    {
                        var option = f as OptionForm;
                        if (option != null && option.checkedListBoxDisplay.GetItemChecked(ConstData.ColumnFileSize.Index))
                        {
                            option.checkedListBoxDisplay.SetItemChecked(ConstData.ColumnFileSize.Index, false);
                            option.checkedListBoxDisplay.SetItemChecked(ConstData.ColumnPages.Index, true);
                            option.radioButtonShiftJIS.Checked = true;
                            option.buttonOK.PerformClick();
                        }
                    }, () => form.buttonOption.PerformClick());

                    Assert.DoesNotContain(ConstData.ColumnFileSize.Name, Headers(form));
                    Assert.Contains(ConstData.ColumnPages.Name, Headers(form));
                    Assert.Equal(SearchConfiguration.ShiftJIS, Field<SearchConfiguration>(form, "searchConfiguration").OutputCharacterCode);
                }
            });
        }

        /// <summary>
        /// Saved search conditions, a text condition's match kind and a date range among
        /// them, come back in the next window, and its search finds what the saved one found.
        /// </summary>
        [Fact]
        public void SavedConditionsComeBack()
        {
            OnOwnThread(() =>
            {
                try
                {
                    using (DwdisMainForm form = this.OpenForm())
                    {
                        this.SetSupplierAndDate(form);
                        form.buttonSearch.PerformClick();
                        WaitUntil(() => form.buttonSearch.Enabled);
                        Assert.Equal(new[] { "a.xdw", "b.xdw" }, FileNames(form));
                        AnswerDialogs(f => { if (f.GetType().Name == "MessageBoxForm") f.DialogResult = DialogResult.Yes; }, () => form.buttonSaveCondition.PerformClick());
                    }

                    using (DwdisMainForm form = this.OpenForm())
                    {
                        Assert.Equal(Resources.DefaultDocumentTypeInvoice, form.comboBoxDocumentType.SelectedItem);
                        Assert.Equal(Resources.DefaultAttributeSuppliers, form.comboBoxAttribute[0].SelectedItem);
                        Assert.Equal(Resources.DefaultAttributeDate, form.comboBoxAttribute[1].SelectedItem);
                        List<AttributeInfos> conditions = Field<SearchConfiguration>(form, "searchConfiguration").Conditions.SpecifyAttribute;
                        Assert.Equal(ConstData.AnyMatch.Index, conditions[0].AdditionalValue);
                        Assert.Equal(new DateTime(2026, 1, 1), conditions[1].Value);
                        Assert.Equal(new DateTime(2026, 3, 31), conditions[1].AdditionalValue);
                        form.buttonSearch.PerformClick();
                        WaitUntil(() => form.buttonSearch.Enabled);
                        Assert.Equal(new[] { "a.xdw", "b.xdw" }, FileNames(form));
                    }
                }
                finally
                {
                    File.Delete(ConstData.DwdisiniPath);
                }
            });
        }

        /// <summary>
        /// Searching needs a folder, a document type and at least one kind of file, as
        /// ControlEnableViewModel rules; output needs no document type. Choosing no type takes
        /// the previous type's condition rows away, and the window then closes without a message.
        /// </summary>
        [Fact]
        public void SearchWithoutDocumentTypeIsRefused()
        {
            OnOwnThread(() =>
            {
                using (DwdisMainForm form = this.OpenForm())
                {
                    this.SetSupplierAndDate(form);
                    form.comboBoxDocumentType.SelectedIndex = 0;
                    Assert.Empty(form.tabPageCondition.Controls.OfType<UserControl>());
                    Assert.All(Field<SearchConfiguration>(form, "searchConfiguration").Conditions.SpecifyAttribute, condition => Assert.Equal(string.Empty, condition.Name));
                    Assert.False(form.buttonSearch.Enabled);
                    Assert.True(form.buttonOutput.Enabled);
                    Assert.False(form.checkBoxNotInclude.Enabled);

                    form.comboBoxDocumentType.SelectedItem = Resources.DefaultDocumentTypeInvoice;
                    Assert.True(form.buttonSearch.Enabled);

                    DetailSettingViewModel detail = Field<DetailSettingViewModel>(form, "detailSettingViewModel");
                    detail.CheckBoxSymeDor.Checked = false;
                    detail.CheckBoxPDF.Checked = false;
                    Assert.False(form.buttonSearch.Enabled);
                    Assert.False(form.buttonOutput.Enabled);

                    var messages = new List<string>();
                    AnswerDialogs(f => { if (f.GetType().Name == "MessageBoxForm") { messages.Add(Field<string>(f, "msgbox_text")); f.Close(); } }, () => form.Close());
                    Assert.Empty(messages);
                }
            });
        }

        /// <summary>
        /// Text conditions: all-match compares whole values, any-match finds a part; case, width
        /// and kana differences are ignored only when their options are on.
        /// </summary>
        [Fact]
        public void TextMatchOptions()
        {
            var compare = new CompareAttributeValue();
            var options = new SearchConditions(5);
            Func<string, string, int, bool> match = (target, value, how) => compare.CompareMain(
                target, new AttributeInfos { Type = AttributeInfos.TypeText, Value = value, AdditionalValue = how }, options);

            Assert.True(match("Tokyo", "tokyo", ConstData.AllMatch.Index));
            Assert.False(match("Tokyo Trading", "tokyo", ConstData.AllMatch.Index));
            Assert.True(match("Tokyo Trading", "tokyo", ConstData.AnyMatch.Index));
            Assert.True(match("ＡＢＣ", "abc", ConstData.AllMatch.Index));
            Assert.True(match("トウキョウ", "とうきょう", ConstData.AllMatch.Index));

            options.IgnoreUpperLower = false;
            options.IgnoreHalfDouble = false;
            options.IgnoreHiraganaKatakana = false;
            Assert.False(match("Tokyo", "tokyo", ConstData.AllMatch.Index));
            Assert.False(match("ＡＢＣ", "ABC", ConstData.AllMatch.Index));
            Assert.False(match("トウキョウ", "とうきょう", ConstData.AllMatch.Index));
            Assert.True(match("Tokyo", "Tokyo", ConstData.AllMatch.Index));
        }

        private DwdisMainForm OpenForm()
        {
            var form = new DwdisMainForm(this.dir, string.Empty, false);
            form.Show();
            Application.DoEvents();

            // Mono's WindowsFormsSynchronizationContext posts to one control made on the first
            // thread that used it, which may be an earlier test's; here awaits come back through
            // this test's window, as they would in the program's single window thread.
            SynchronizationContext.SetSynchronizationContext(new WindowContext(form));
            return form;
        }

        private sealed class WindowContext : SynchronizationContext
        {
            private readonly Control window;

            public WindowContext(Control window)
            {
                this.window = window;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                this.window.BeginInvoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        /// <summary>
        /// Invoice documents with an amount from the given lower bound, in all kinds of desk files.
        /// </summary>
        private void SetConditions(DwdisMainForm form, string lowerAmount)
        {
            form.comboBoxSearchFolder.SelectedItem = this.dir;
            form.checkBoxSearchSubFolder.Checked = true;
            form.comboBoxDocumentType.SelectedItem = Resources.DefaultDocumentTypeInvoice;
            form.comboBoxAttribute[0].SelectedItem = Resources.DefaultAttributeMoney;
            form.tabPageCondition.Controls.OfType<UserControlNumberAttribute>().Single(c => c.Visible).SetValueToTextBoxFormer(lowerAmount);
        }

        /// <summary>
        /// Invoice documents whose supplier contains 商事, dated in the first quarter of 2026.
        /// </summary>
        private void SetSupplierAndDate(DwdisMainForm form)
        {
            form.comboBoxSearchFolder.SelectedItem = this.dir;
            form.checkBoxSearchSubFolder.Checked = true;
            form.comboBoxDocumentType.SelectedItem = Resources.DefaultDocumentTypeInvoice;
            form.comboBoxAttribute[0].SelectedItem = Resources.DefaultAttributeSuppliers;
            form.comboBoxAttribute[1].SelectedItem = Resources.DefaultAttributeDate;
            UserControlTextAttribute text = form.tabPageCondition.Controls.OfType<UserControlTextAttribute>().Single(c => c.Visible);
            text.SetValueToTextBox("商事");
            text.SetValueToComboBox(ConstData.AnyMatch.Index);
            UserControlDateAttribute date = form.tabPageCondition.Controls.OfType<UserControlDateAttribute>().Single(c => c.Visible);
            date.SetToDateTimePickerFormer(new DateTime(2026, 1, 1));
            date.SetToDateTimePickerLatter(new DateTime(2026, 3, 31));
        }

        /// <summary>
        /// Presses the output button, types the path into its save dialog and saves; waits for the
        /// export to end.
        /// </summary>
        private void Output(DwdisMainForm form, string csv)
        {
            AnswerDialogs(f =>
            {
                if (f.GetType().Name == "DialogForm")
                {
                    object dialog = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    Func<string, object> control = name => typeof(System.Windows.Forms.FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    ((ComboBox)control("fileNameComboBox")).Text = csv;
                    // The export's awaits come back through the window, not through the context
                    // the dialog's loop installed.
                    SynchronizationContext.SetSynchronizationContext(new WindowContext(form));
                    ((Button)control("openSaveButton")).PerformClick();
                }
            }, () => form.buttonOutput.PerformClick());
            WaitUntil(() => form.buttonSearch.Enabled && File.Exists(csv));
        }

        private void Search(DwdisMainForm form, string lowerAmount)
        {
            this.SetConditions(form, lowerAmount);
            form.buttonSearch.PerformClick();
            WaitUntil(() => form.buttonSearch.Enabled);
        }

        private void WriteDocument(string name, string documentType, int amount, string supplier, string date)
        {
            File.WriteAllText(Path.Combine(this.dir, name), string.Join("\n",
                "SYMEDOR-DESK-DOCUMENT\t1\txdw",
                "attr\t1\t" + Resources.OUTFILE_HEADER_DOCUMENTTYPE + "\t" + documentType,
                "attr\t2\t" + Resources.DefaultAttributeDate + "\t" + date,
                "attr\t0\t" + Resources.DefaultAttributeMoney + "\t" + amount,
                "attr\t1\t" + Resources.DefaultAttributeSuppliers + "\t" + supplier,
                "page\t\t0\t0\t0\t0\t0\t0\t\t") + "\n", new UTF8Encoding(false));
        }

        /// <summary>
        /// An invoice PDF with its amount, written as DocInfoEntry registers its attributes.
        /// </summary>
        private void WritePdf(string name, int amount)
        {
            string path = Path.Combine(this.dir, name);
            var pdf = new PdfSharp.Pdf.PdfDocument();
            pdf.AddPage();
            pdf.Save(path);
            var entry = new Entry.CDocumentController();
            Assert.Equal(0UL, entry.SetOriginalDocuments(new List<string> { path }, true));
            Assert.Equal(0UL, entry.SetPropertySets(Entry.CDocumentController.DOC_TARGET_ORG, 0, new List<Entry.PropertyInfo>
            {
                new Entry.PropertyInfo { PropName = Entry.Properties.Resources.documentType, PropType = Entry.AttributeType.STRING, PropValue = Resources.DefaultDocumentTypeInvoice },
                new Entry.PropertyInfo { PropName = Resources.DefaultAttributeMoney, PropType = Entry.AttributeType.INT, PropValue = amount },
            }));
        }

        private static string[] FileNames(DwdisMainForm form)
        {
            return form.dataGridViewResult.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).OrderBy(n => n).ToArray();
        }

        private static string[] Headers(DwdisMainForm form)
        {
            return form.dataGridViewResult.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs an action that opens modal windows, handing each open window to a handler (as a
        /// person would answer it) until the action returns.
        /// </summary>
        private static void AnswerDialogs(Action<Form> answer, Action open)
        {
            var watch = Stopwatch.StartNew();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Only this thread's windows: tests of other classes may show theirs meanwhile.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
                    {
                        // A window left unanswered is closed, so a failing test does not hang.
                        if (watch.ElapsedMilliseconds > 20000 && form.Modal)
                        {
                            form.Close();
                        }
                        else
                        {
                            answer(form);
                        }
                    }
                };
                timer.Start();
                open();
            }
        }

        /// <summary>
        /// Runs a window test on a thread of its own, so that no window state of an earlier test
        /// on the runner's thread reaches it.
        /// </summary>
        private static void OnOwnThread(Action body)
        {
            ExceptionDispatchInfo failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    failure = ExceptionDispatchInfo.Capture(e);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                failure.Throw();
            }
        }

        private static void WaitUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
