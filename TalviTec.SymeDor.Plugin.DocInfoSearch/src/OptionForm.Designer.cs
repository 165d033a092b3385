namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    partial class OptionForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TabControl tabControlOption;
        public System.Windows.Forms.TabPage tabPageDisplay;
        public System.Windows.Forms.Button buttonDisplayDefault;
        public System.Windows.Forms.Label labelDisplay;
        public System.Windows.Forms.CheckedListBox checkedListBoxDisplay;
        public System.Windows.Forms.TabPage tabPage2;
        public System.Windows.Forms.Button buttonOutputDefault;
        public System.Windows.Forms.GroupBox groupBoxCharCode;
        public System.Windows.Forms.RadioButton radioButtonShiftJIS;
        public System.Windows.Forms.RadioButton radioButtonUTF8;
        public System.Windows.Forms.Label labelOutput;
        public System.Windows.Forms.CheckedListBox checkedListBoxOutput;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionForm));
            this.tabControlOption = new System.Windows.Forms.TabControl();
            this.tabPageDisplay = new System.Windows.Forms.TabPage();
            this.buttonDisplayDefault = new System.Windows.Forms.Button();
            this.labelDisplay = new System.Windows.Forms.Label();
            this.checkedListBoxDisplay = new System.Windows.Forms.CheckedListBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.buttonOutputDefault = new System.Windows.Forms.Button();
            this.groupBoxCharCode = new System.Windows.Forms.GroupBox();
            this.radioButtonShiftJIS = new System.Windows.Forms.RadioButton();
            this.radioButtonUTF8 = new System.Windows.Forms.RadioButton();
            this.labelOutput = new System.Windows.Forms.Label();
            this.checkedListBoxOutput = new System.Windows.Forms.CheckedListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControlOption.SuspendLayout();
            this.tabPageDisplay.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBoxCharCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlOption
            // 
            resources.ApplyResources(this.tabControlOption, "tabControlOption");
            this.tabControlOption.Controls.Add(this.tabPageDisplay);
            this.tabControlOption.Controls.Add(this.tabPage2);
            this.tabControlOption.Name = "tabControlOption";
            this.tabControlOption.SelectedIndex = 0;
            // 
            // tabPageDisplay
            // 
            resources.ApplyResources(this.tabPageDisplay, "tabPageDisplay");
            this.tabPageDisplay.BackColor = System.Drawing.Color.White;
            this.tabPageDisplay.Controls.Add(this.buttonDisplayDefault);
            this.tabPageDisplay.Controls.Add(this.labelDisplay);
            this.tabPageDisplay.Controls.Add(this.checkedListBoxDisplay);
            this.tabPageDisplay.Name = "tabPageDisplay";
            // 
            // buttonDisplayDefault
            // 
            resources.ApplyResources(this.buttonDisplayDefault, "buttonDisplayDefault");
            this.buttonDisplayDefault.Name = "buttonDisplayDefault";
            this.buttonDisplayDefault.UseVisualStyleBackColor = true;
            this.buttonDisplayDefault.Click += new System.EventHandler(this.buttonDisplayDefault_Click);
            // 
            // labelDisplay
            // 
            resources.ApplyResources(this.labelDisplay, "labelDisplay");
            this.labelDisplay.Name = "labelDisplay";
            // 
            // checkedListBoxDisplay
            // 
            resources.ApplyResources(this.checkedListBoxDisplay, "checkedListBoxDisplay");
            this.checkedListBoxDisplay.CheckOnClick = true;
            this.checkedListBoxDisplay.FormattingEnabled = true;
            this.checkedListBoxDisplay.Items.AddRange(new object[] {
            resources.GetString("checkedListBoxDisplay.Items"),
            resources.GetString("checkedListBoxDisplay.Items1"),
            resources.GetString("checkedListBoxDisplay.Items2"),
            resources.GetString("checkedListBoxDisplay.Items3"),
            resources.GetString("checkedListBoxDisplay.Items4"),
            resources.GetString("checkedListBoxDisplay.Items5"),
            resources.GetString("checkedListBoxDisplay.Items6"),
            resources.GetString("checkedListBoxDisplay.Items7"),
            resources.GetString("checkedListBoxDisplay.Items8"),
            resources.GetString("checkedListBoxDisplay.Items9"),
            resources.GetString("checkedListBoxDisplay.Items10"),
            resources.GetString("checkedListBoxDisplay.Items11"),
            resources.GetString("checkedListBoxDisplay.Items12"),
            resources.GetString("checkedListBoxDisplay.Items13"),
            resources.GetString("checkedListBoxDisplay.Items14"),
            resources.GetString("checkedListBoxDisplay.Items15")});
            this.checkedListBoxDisplay.Name = "checkedListBoxDisplay";
            this.checkedListBoxDisplay.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxDisplay_ItemCheck);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackColor = System.Drawing.Color.White;
            this.tabPage2.Controls.Add(this.buttonOutputDefault);
            this.tabPage2.Controls.Add(this.groupBoxCharCode);
            this.tabPage2.Controls.Add(this.labelOutput);
            this.tabPage2.Controls.Add(this.checkedListBoxOutput);
            this.tabPage2.Name = "tabPage2";
            // 
            // buttonOutputDefault
            // 
            resources.ApplyResources(this.buttonOutputDefault, "buttonOutputDefault");
            this.buttonOutputDefault.Name = "buttonOutputDefault";
            this.buttonOutputDefault.UseVisualStyleBackColor = true;
            this.buttonOutputDefault.Click += new System.EventHandler(this.buttonOutputDefault_Click);
            // 
            // groupBoxCharCode
            // 
            resources.ApplyResources(this.groupBoxCharCode, "groupBoxCharCode");
            this.groupBoxCharCode.Controls.Add(this.radioButtonShiftJIS);
            this.groupBoxCharCode.Controls.Add(this.radioButtonUTF8);
            this.groupBoxCharCode.Name = "groupBoxCharCode";
            this.groupBoxCharCode.TabStop = false;
            // 
            // radioButtonShiftJIS
            // 
            resources.ApplyResources(this.radioButtonShiftJIS, "radioButtonShiftJIS");
            this.radioButtonShiftJIS.Name = "radioButtonShiftJIS";
            this.radioButtonShiftJIS.UseVisualStyleBackColor = true;
            // 
            // radioButtonUTF8
            // 
            resources.ApplyResources(this.radioButtonUTF8, "radioButtonUTF8");
            this.radioButtonUTF8.Checked = true;
            this.radioButtonUTF8.Name = "radioButtonUTF8";
            this.radioButtonUTF8.TabStop = true;
            this.radioButtonUTF8.UseVisualStyleBackColor = true;
            // 
            // labelOutput
            // 
            resources.ApplyResources(this.labelOutput, "labelOutput");
            this.labelOutput.Name = "labelOutput";
            // 
            // checkedListBoxOutput
            // 
            resources.ApplyResources(this.checkedListBoxOutput, "checkedListBoxOutput");
            this.checkedListBoxOutput.CheckOnClick = true;
            this.checkedListBoxOutput.FormattingEnabled = true;
            this.checkedListBoxOutput.Items.AddRange(new object[] {
            resources.GetString("checkedListBoxOutput.Items"),
            resources.GetString("checkedListBoxOutput.Items1"),
            resources.GetString("checkedListBoxOutput.Items2"),
            resources.GetString("checkedListBoxOutput.Items3"),
            resources.GetString("checkedListBoxOutput.Items4"),
            resources.GetString("checkedListBoxOutput.Items5"),
            resources.GetString("checkedListBoxOutput.Items6"),
            resources.GetString("checkedListBoxOutput.Items7"),
            resources.GetString("checkedListBoxOutput.Items8"),
            resources.GetString("checkedListBoxOutput.Items9"),
            resources.GetString("checkedListBoxOutput.Items10"),
            resources.GetString("checkedListBoxOutput.Items11"),
            resources.GetString("checkedListBoxOutput.Items12"),
            resources.GetString("checkedListBoxOutput.Items13"),
            resources.GetString("checkedListBoxOutput.Items14"),
            resources.GetString("checkedListBoxOutput.Items15")});
            this.checkedListBoxOutput.Name = "checkedListBoxOutput";
            this.checkedListBoxOutput.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxOutput_ItemCheck);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // OptionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControlOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OptionForm_FormClosed);
            this.Load += new System.EventHandler(this.OptionForm_Load);
            this.tabControlOption.ResumeLayout(false);
            this.tabPageDisplay.ResumeLayout(false);
            this.tabPageDisplay.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBoxCharCode.ResumeLayout(false);
            this.groupBoxCharCode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
