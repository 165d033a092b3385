namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// The user control bool attribute.
	/// </summary>
	public class UserControlBoolAttribute : UserControl
	{
		/// <summary>
		/// The bool attribute view model.
		/// </summary>
		private BoolAttributeViewModel boolAttributeViewModel;

		/// <summary>
		/// initialize the components.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The radio button true.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonTrue;

		/// <summary>
		/// The radio button false.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonFalse;

		/// <summary>
		/// Gets or sets the control index.
		/// </summary>
		public int ControlIndex { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="UserControlBoolAttribute"/> class.
		/// </summary>
		/// <param name="boolAttributeViewModel">The bool attribute view model.</param>
		public UserControlBoolAttribute(BoolAttributeViewModel boolAttributeViewModel)
		{
			this.boolAttributeViewModel = boolAttributeViewModel;

			this.InitializeComponent();
		}

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		internal void Initialize()
		{
			this.radioButtonTrue.Checked = true;
			this.boolAttributeViewModel.Initialize(this.ControlIndex);
		}

		/// <summary>
		/// Clear this instance.
		/// </summary>
		internal void Clear()
		{
			this.boolAttributeViewModel.Clear(this.ControlIndex);
		}

		/// <summary>
		/// Handles the CheckedChanged event of the radioButtonTrue control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void RadioButtonTrueCheckedChanged(object sender, EventArgs e)
		{
			this.boolAttributeViewModel.RadioButtonTrueCheckedChanged(sender, this.ControlIndex);
		}

		/// <summary>
		/// Sets the value to radio button.
		/// </summary>
		/// <param name="value">The value.</param>
		public void SetValueToRadioButton(object value)
		{
			try
			{
				if (!Convert.ToBoolean(value))
				{
					this.radioButtonFalse.Checked = true;
				}
				else
				{
					this.radioButtonTrue.Checked = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		///To setting the GUI of this.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlBoolAttribute));
			this.radioButtonTrue = new System.Windows.Forms.RadioButton();
			this.radioButtonFalse = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();

			// 
			// radioButtonTrue
			// 
			resources.ApplyResources(this.radioButtonTrue, "radioButtonTrue");
			this.radioButtonTrue.Name = "radioButtonTrue";
			this.radioButtonTrue.TabStop = true;
			this.radioButtonTrue.UseVisualStyleBackColor = true;
			this.radioButtonTrue.CheckedChanged += new System.EventHandler(this.RadioButtonTrueCheckedChanged);

			// 
			// radioButtonFalse
			// 
			resources.ApplyResources(this.radioButtonFalse, "radioButtonFalse");
			this.radioButtonFalse.Name = "radioButtonFalse";
			this.radioButtonFalse.TabStop = true;
			this.radioButtonFalse.UseVisualStyleBackColor = true;

			// 
			// UserControlBoolAttribute
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.radioButtonFalse);
			this.Controls.Add(this.radioButtonTrue);
			this.Name = "UserControlBoolAttribute";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
