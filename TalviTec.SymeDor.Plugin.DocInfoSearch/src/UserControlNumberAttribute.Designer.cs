namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// The user control number attribute.
	/// </summary>
	public class UserControlNumberAttribute : UserControl
	{
		/// <summary>
		/// The number attribute view model.
		/// </summary>
		private NumberAttributeViewModel numberAttributeViewModel;

		/// <summary>
		/// Initialize the components.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The text box number value first.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxNumberValueFormer;

		/// <summary>
		/// The text box number value latter.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxNumberValueLatter;

		/// <summary>
		/// The table layout panel number attribute.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNumberAttribute;

		/// <summary>
		/// The label number attribute.
		/// </summary>
		private System.Windows.Forms.Label labelNumberAttribute;

		/// <summary>
		/// Gets or sets the control index.
		/// </summary>
		public int IndexNum { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="UserControlNumberAttribute"/> class.
		/// </summary>
		/// <param name="numberAttributeViewModel">The number attribute view model.</param>
		public UserControlNumberAttribute(NumberAttributeViewModel numberAttributeViewModel)
		{
			this.numberAttributeViewModel = numberAttributeViewModel;

			this.InitializeComponent();
		}

		/// <summary>
		/// Handles the Load event of the UserControlNumberAttribute control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void UserControlNumberAttribute_Load(object sender, EventArgs e)
		{
			this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		}

		 /// <summary>
		 /// Initialize this instance.
		 /// </summary>
		internal void Initialize()
		{
			try
			{
				this.numberAttributeViewModel.Initialize(this.IndexNum);
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Clear this instance.
		/// </summary>
		internal void Clear()
		{
			try
			{
				this.textBoxNumberValueFormer.Clear();
				this.textBoxNumberValueLatter.Clear();

				this.numberAttributeViewModel.Clear(this.IndexNum);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Handles the Validating event of the textBoxNumberValueFormer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
		private void TextBoxNumberValueFormerValidating(object sender, CancelEventArgs e)
		{
			try
			{
				this.numberAttributeViewModel.TextBoxNumberValueFormerValidating(sender, this.IndexNum);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Handles the Validating event of the textBoxNumberValueLatter control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
		private void TextBoxNumberValueLatterValidating(object sender, CancelEventArgs e)
		{
			try
			{
				this.numberAttributeViewModel.TextBoxNumberValueLatterValidating(sender, this.IndexNum);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets the value to text box first.
		/// </summary>
		/// <param name="value">The value.</param>
		public void SetValueToTextBoxFormer(object value)
		{
			try
			{
				if (string.IsNullOrEmpty(value.ToString()))
				{
					return;
				}

				int number = 0;
				if (this.numberAttributeViewModel.CheckAttributeNumberValueFormer(value.ToString(), ref number, this.IndexNum))
				{
					this.textBoxNumberValueFormer.Text = Convert.ToString(number);
					this.numberAttributeViewModel.SetAttributeValue(number, this.IndexNum);
				}
				else
				{
					this.textBoxNumberValueFormer.Clear();
					this.numberAttributeViewModel.SetAttributeValue(string.Empty, this.IndexNum);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets the value to text box latter.
		/// </summary>
		/// <param name="value">The value.</param>
		public void SetValueToTextBoxLatter(object value)
		{
			try
			{
				if (string.IsNullOrEmpty(value.ToString()))
				{
					return;
				}

				int number = 0;
				if (this.numberAttributeViewModel.CheckAttributeNumberValueFormer(value.ToString(), ref number, this.IndexNum))
				{
					this.textBoxNumberValueLatter.Text = Convert.ToString(value);
					this.numberAttributeViewModel.SetAttributeAdditionalValue(number, this.IndexNum);
				}
				else
				{
					this.textBoxNumberValueLatter.Clear();
					this.numberAttributeViewModel.SetAttributeAdditionalValue(string.Empty, this.IndexNum);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Dispose the data.
		/// </summary>
		/// <param name="disposing">true if manage resources should clean.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		 /// <summary>
		 /// To setting the GUI of the view.
		 /// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlNumberAttribute));
			this.textBoxNumberValueFormer = new System.Windows.Forms.TextBox();
			this.textBoxNumberValueLatter = new System.Windows.Forms.TextBox();
			this.tableLayoutPanelNumberAttribute = new System.Windows.Forms.TableLayoutPanel();
			this.labelNumberAttribute = new System.Windows.Forms.Label();
			this.tableLayoutPanelNumberAttribute.SuspendLayout();
			this.SuspendLayout();

			// 
			// textBoxNumberValueFormer
			// 
			resources.ApplyResources(this.textBoxNumberValueFormer, "textBoxNumberValueFormer");
			this.textBoxNumberValueFormer.Name = "textBoxNumberValueFormer";
			this.textBoxNumberValueFormer.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxNumberValueFormerValidating);

			// 
			// textBoxNumberValueLatter
			// 
			resources.ApplyResources(this.textBoxNumberValueLatter, "textBoxNumberValueLatter");
			this.textBoxNumberValueLatter.Name = "textBoxNumberValueLatter";
			this.textBoxNumberValueLatter.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxNumberValueLatterValidating);

			// 
			// tableLayoutPanelNumberAttribute
			// 
			resources.ApplyResources(this.tableLayoutPanelNumberAttribute, "tableLayoutPanelNumberAttribute");
			this.tableLayoutPanelNumberAttribute.Controls.Add(this.textBoxNumberValueFormer, 0, 0);
			this.tableLayoutPanelNumberAttribute.Controls.Add(this.textBoxNumberValueLatter, 2, 0);
			this.tableLayoutPanelNumberAttribute.Controls.Add(this.labelNumberAttribute, 1, 0);
			this.tableLayoutPanelNumberAttribute.Name = "tableLayoutPanelNumberAttribute";

			// 
			// labelNumberAttribute
			// 
			resources.ApplyResources(this.labelNumberAttribute, "labelNumberAttribute");
			this.labelNumberAttribute.Name = "labelNumberAttribute";

			// 
			// UserControlNumberAttribute
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanelNumberAttribute);
			this.Name = "UserControlNumberAttribute";
			this.Load += new EventHandler(this.UserControlNumberAttribute_Load); 
            this.tableLayoutPanelNumberAttribute.ResumeLayout(false);
            this.tableLayoutPanelNumberAttribute.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
	}
}
