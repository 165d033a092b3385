namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
	using System;
    using System.ComponentModel;
    using System.Windows.Forms;

	/// <summary>
	/// The user control detail setting.
	/// </summary>
	public class UserControlDetailSetting : UserControl
	{
		/// <summary>
		/// The detail setting view model.
		/// </summary>
		private DetailSettingViewModel detailSettingViewModel;

		/// <summary>
		/// Initialize the components.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The group box target file.
		/// </summary>
		public System.Windows.Forms.GroupBox groupBoxTargetFile;

		/// <summary>
		/// The check box other.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxOther;

		/// <summary>
		/// The check box PDF.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxPDF;

		/// <summary>
		/// The check box SymeDor.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxSymeDor;

		/// <summary>
		/// The group box ignore char type.
		/// </summary>
		public System.Windows.Forms.GroupBox groupBoxIgnoreCharType;

		/// <summary>
		/// The check box upper lower.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxUpperLower;

		/// <summary>
		/// The check box hiragana katakana.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxHiraganaKatakana;

		/// <summary>
		/// The check box half double.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxHalfDouble;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserControlDetailSetting"/> class.
		/// </summary>
		/// <param name="detailSettingViewModel">The detail setting view model.</param>
		public UserControlDetailSetting(DetailSettingViewModel detailSettingViewModel)
		{
			this.detailSettingViewModel = detailSettingViewModel;

			this.InitializeComponent();
		}

		/// <summary>
		/// Handles the CheckedChanged event of the CheckBoxClickSymeDor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CheckBoxClickSymeDorCheckedChanged(object sender, EventArgs e)
		{
			this.detailSettingViewModel.SetSearchSymeDor();
		}

		/// <summary>
		/// Handles the CheckedChanged event of the CheckBoxClickPDF control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CheckBoxClickPDFCheckedChanged(object sender, EventArgs e)
		{
			this.detailSettingViewModel.SetSearchPDF();
		}

		/// <summary>
		/// Handles the CheckedChanged event of the CheckBoxClickOther control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CheckBoxClickOtherCheckedChanged(object sender, EventArgs e)
		{
			this.detailSettingViewModel.SetSearchOther();
		}

		/// <summary>
		/// Handles the CheckedChanged event of the checkBoxUpperLower control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CheckBoxUpperLowerCheckedChanged(object sender, EventArgs e)
		{
			this.detailSettingViewModel.SetIgnoreUpperLower();
		}

		/// <summary>
		/// Handles the CheckedChanged event of the checkBoxHalfDouble control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CheckBoxHalfDoubleCheckedChanged(object sender, EventArgs e)
		{
			this.detailSettingViewModel.SetIgnoreHalfDouble();
		}

		/// <summary>
		/// Handles the CheckedChanged event of the checkBoxHiraganaKatakana control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CheckBoxHiraganaKatakanaCheckedChanged(object sender, EventArgs e)
		{
			this.detailSettingViewModel.SetIgnoreHiraganaKatakana();
		}

		/// <summary>
		/// Handles the Enter event of the checkBoxOther control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CheckBoxOtherEnter(object sender, EventArgs e)
		{
			this.detailSettingViewModel.ChangeComment(true);
		}

		/// <summary>
		/// Handles the Leave event of the checkBoxOther control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CheckBoxOtherLeave(object sender, EventArgs e)
		{
			this.detailSettingViewModel.ChangeComment(false);
		}

		/// <summary>
		/// Dispose data.
		/// </summary>
		/// <param name="disposing">true if need to dispose the managed resouce.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// To setting the GUI of this.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlDetailSetting));
			this.groupBoxTargetFile = new System.Windows.Forms.GroupBox();
			this.checkBoxOther = new System.Windows.Forms.CheckBox();
			this.checkBoxPDF = new System.Windows.Forms.CheckBox();
			this.checkBoxSymeDor = new System.Windows.Forms.CheckBox();
			this.groupBoxIgnoreCharType = new System.Windows.Forms.GroupBox();
			this.checkBoxUpperLower = new System.Windows.Forms.CheckBox();
			this.checkBoxHiraganaKatakana = new System.Windows.Forms.CheckBox();
			this.checkBoxHalfDouble = new System.Windows.Forms.CheckBox();
			this.groupBoxTargetFile.SuspendLayout();
			this.groupBoxIgnoreCharType.SuspendLayout();
			this.SuspendLayout();

			// 
			// groupBoxTargetFile
			// 
			resources.ApplyResources(this.groupBoxTargetFile, "groupBoxTargetFile");
			this.groupBoxTargetFile.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxTargetFile.Controls.Add(this.checkBoxOther);
			this.groupBoxTargetFile.Controls.Add(this.checkBoxPDF);
			this.groupBoxTargetFile.Controls.Add(this.checkBoxSymeDor);
			this.groupBoxTargetFile.Name = "groupBoxTargetFile";
			this.groupBoxTargetFile.TabStop = false;

			// 
			// checkBoxOther
			// 
			resources.ApplyResources(this.checkBoxOther, "checkBoxOther");
			this.checkBoxOther.Name = "checkBoxOther";
			this.checkBoxOther.UseVisualStyleBackColor = true;
			this.checkBoxOther.CheckedChanged += new System.EventHandler(this.CheckBoxClickOtherCheckedChanged);
			this.checkBoxOther.Enter += new System.EventHandler(this.CheckBoxOtherEnter);
			this.checkBoxOther.Leave += new System.EventHandler(this.CheckBoxOtherLeave);

			// 
			// checkBoxPDF
			// 
			resources.ApplyResources(this.checkBoxPDF, "checkBoxPDF");
			this.checkBoxPDF.Checked = true;
			this.checkBoxPDF.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxPDF.Name = "checkBoxPDF";
			this.checkBoxPDF.UseVisualStyleBackColor = true;
			this.checkBoxPDF.CheckedChanged += new System.EventHandler(this.CheckBoxClickPDFCheckedChanged);

			// 
			// checkBoxSymeDor
			// 
			resources.ApplyResources(this.checkBoxSymeDor, "checkBoxSymeDor");
			this.checkBoxSymeDor.Checked = true;
			this.checkBoxSymeDor.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSymeDor.Name = "checkBoxSymeDor";
			this.checkBoxSymeDor.UseVisualStyleBackColor = true;
			this.checkBoxSymeDor.CheckedChanged += new System.EventHandler(this.CheckBoxClickSymeDorCheckedChanged);

			// 
			// groupBoxIgnoreCharType
			// 
			resources.ApplyResources(this.groupBoxIgnoreCharType, "groupBoxIgnoreCharType");
			this.groupBoxIgnoreCharType.Controls.Add(this.checkBoxUpperLower);
			this.groupBoxIgnoreCharType.Controls.Add(this.checkBoxHiraganaKatakana);
			this.groupBoxIgnoreCharType.Controls.Add(this.checkBoxHalfDouble);
			this.groupBoxIgnoreCharType.Name = "groupBoxIgnoreCharType";
			this.groupBoxIgnoreCharType.TabStop = false;

			// 
			// checkBoxUpperLower
			// 
			resources.ApplyResources(this.checkBoxUpperLower, "checkBoxUpperLower");
			this.checkBoxUpperLower.Checked = true;
			this.checkBoxUpperLower.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUpperLower.Name = "checkBoxUpperLower";
			this.checkBoxUpperLower.UseVisualStyleBackColor = true;
			this.checkBoxUpperLower.CheckedChanged += new System.EventHandler(this.CheckBoxUpperLowerCheckedChanged);

			// 
			// checkBoxHiraganaKatakana
			// 
			resources.ApplyResources(this.checkBoxHiraganaKatakana, "checkBoxHiraganaKatakana");
			this.checkBoxHiraganaKatakana.Checked = true;
			this.checkBoxHiraganaKatakana.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxHiraganaKatakana.Name = "checkBoxHiraganaKatakana";
			this.checkBoxHiraganaKatakana.UseVisualStyleBackColor = true;
			this.checkBoxHiraganaKatakana.CheckedChanged += new System.EventHandler(this.CheckBoxHiraganaKatakanaCheckedChanged);

			// 
			// checkBoxHalfDouble
			// 
			resources.ApplyResources(this.checkBoxHalfDouble, "checkBoxHalfDouble");
			this.checkBoxHalfDouble.Checked = true;
			this.checkBoxHalfDouble.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxHalfDouble.Name = "checkBoxHalfDouble";
			this.checkBoxHalfDouble.UseVisualStyleBackColor = true;
			this.checkBoxHalfDouble.CheckedChanged += new System.EventHandler(this.CheckBoxHalfDoubleCheckedChanged);

			// 
			// UserControlDetailSetting
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxIgnoreCharType);
			this.Controls.Add(this.groupBoxTargetFile);
			this.Name = "UserControlDetailSetting";
			this.groupBoxTargetFile.ResumeLayout(false);
			this.groupBoxTargetFile.PerformLayout();
			this.groupBoxIgnoreCharType.ResumeLayout(false);
			this.groupBoxIgnoreCharType.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
