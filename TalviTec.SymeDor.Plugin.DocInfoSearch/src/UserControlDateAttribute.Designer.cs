namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// The user control date attribute.
	/// </summary>
	public class UserControlDateAttribute : UserControl
	{
		/// <summary>
		/// The date attribute view model.
		/// </summary>
		private DateAttributeViewModel dateAttributeViewModel;

		/// <summary>
		/// Initialize this components.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The label date from.
		/// </summary>
		private System.Windows.Forms.Label labelDateFrom;

		/// <summary>
		/// The date time picker date value first.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dateTimePickerDateValueFormer;

		/// <summary>
		/// The date time picker date value latter.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dateTimePickerDateValueLatter;

		/// <summary>
		/// The table layout panel date attribute.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDateAttribute;

		/// <summary>
		/// Gets or sets the control index.
		/// </summary>
		public int ControlIndex { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="UserControlDateAttribute"/> class.
		/// </summary>
		/// <param name="dateAttributeViewModel">The date attribute view model.</param>
		public UserControlDateAttribute(DateAttributeViewModel dateAttributeViewModel)
		{
			this.dateAttributeViewModel = dateAttributeViewModel;

			this.InitializeComponent();
		}

		/// <summary>
		/// Handles the Load event of the UserControlDateAttribute control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void UserControlDateAttribute_Load(object sender, EventArgs e)
		{
			this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			this.dateTimePickerDateValueFormer.Value = DateTime.Now.Date;
			this.dateTimePickerDateValueLatter.Value = DateTime.Now.Date;
		}

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		internal void Initialize()
		{
			try
			{
				this.dateTimePickerDateValueFormer.Value = DateTime.Now.Date;
				this.dateTimePickerDateValueLatter.Value = DateTime.Now.Date;

				this.dateAttributeViewModel.Initialize(this.ControlIndex);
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
				this.dateAttributeViewModel.Clear(this.ControlIndex);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Handles the Validating event of the dateTimePickerDateValueFormer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
		private void DateTimePickerDateValueFormerValidating(object sender, CancelEventArgs e)
		{
			try
			{
				this.dateAttributeViewModel.DateTimePickerDateValueFormerValidated(sender, this.ControlIndex);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Handles the Validating event of the dateTimePickerDateValueLatter control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
		private void DateTimePickerDateValueLatterValidating(object sender, CancelEventArgs e)
		{
			try
			{
				this.dateAttributeViewModel.DateTimePickerDateValueLatterValidated(sender, this.ControlIndex);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets to date time picker first.
		/// </summary>
		/// <param name="value">The value.</param>
		public void SetToDateTimePickerFormer(object value)
		{
			try
			{
				DateTime dateTime = default(DateTime);

				// if DateTime value conversion is not successfully  set now time.
				if (!this.dateAttributeViewModel.ConvertDateTime(value, ref dateTime))
				{
					dateTime = DateTime.Now.Date;
				}

				this.dateTimePickerDateValueFormer.Value = dateTime;
				this.dateAttributeViewModel.SetAttributeValue(dateTime, this.ControlIndex);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets to date time picker latter.
		/// </summary>
		/// <param name="value">The value.</param>
		public void SetToDateTimePickerLatter(object value)
		{
			try
			{
				DateTime dateTime = default(DateTime);

				// if DateTime value conversion is not successfully  set now time.
				if (!this.dateAttributeViewModel.ConvertDateTime(value, ref dateTime))
				{
					dateTime = DateTime.Now.Date;
				}

				if (!this.dateAttributeViewModel.CompareDate(this.dateTimePickerDateValueFormer.Value, dateTime))
				{
					this.dateTimePickerDateValueFormer.Value = DateTime.Now.Date;
					this.dateAttributeViewModel.SetAttributeValue(DateTime.Now.Date, this.ControlIndex);
				}

				this.dateTimePickerDateValueLatter.Value = dateTime;
				this.dateAttributeViewModel.SetAttributeAdditionalValue(dateTime, this.ControlIndex);
			}
			catch
			{
			}
		}
		 
		/// <summary>
		/// Dispose the data.
		/// </summary>
		/// <param name="disposing">true if should dispose managed resource.</param>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlDateAttribute));
			this.labelDateFrom = new System.Windows.Forms.Label();
			this.dateTimePickerDateValueFormer = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerDateValueLatter = new System.Windows.Forms.DateTimePicker();
			this.tableLayoutPanelDateAttribute = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanelDateAttribute.SuspendLayout();
			this.SuspendLayout();

			// 
			// labelDateFrom
			// 
			resources.ApplyResources(this.labelDateFrom, "labelDateFrom");
			this.labelDateFrom.Name = "labelDateFrom";

			// 
			// dateTimePickerDateValueFormer
			// 
			resources.ApplyResources(this.dateTimePickerDateValueFormer, "dateTimePickerDateValueFormer");
			this.dateTimePickerDateValueFormer.MaxDate = new DateTime(2036, 2, 6, 0, 0, 0, 0);
			this.dateTimePickerDateValueFormer.MinDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			this.dateTimePickerDateValueFormer.Name = "dateTimePickerDateValueFormer";
			this.dateTimePickerDateValueFormer.Validating += new CancelEventHandler(this.DateTimePickerDateValueFormerValidating);

			// 
			// dateTimePickerDateValueLatter
			// 
			resources.ApplyResources(this.dateTimePickerDateValueLatter, "dateTimePickerDateValueLatter");
			this.dateTimePickerDateValueLatter.MaxDate = new DateTime(2036, 2, 6, 0, 0, 0, 0);
			this.dateTimePickerDateValueLatter.MinDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			this.dateTimePickerDateValueLatter.Name = "dateTimePickerDateValueLatter";
			this.dateTimePickerDateValueLatter.Validating += new CancelEventHandler(this.DateTimePickerDateValueLatterValidating);

			// 
			// tableLayoutPanelDateAttribute
			// 
			resources.ApplyResources(this.tableLayoutPanelDateAttribute, "tableLayoutPanelDateAttribute");
			this.tableLayoutPanelDateAttribute.Controls.Add(this.labelDateFrom, 1, 0);
			this.tableLayoutPanelDateAttribute.Controls.Add(this.dateTimePickerDateValueLatter, 2, 0);
			this.tableLayoutPanelDateAttribute.Controls.Add(this.dateTimePickerDateValueFormer, 0, 0);
			this.tableLayoutPanelDateAttribute.Name = "tableLayoutPanelDateAttribute";

			// 
			// UserControlDateAttribute
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanelDateAttribute);
			this.Name = "UserControlDateAttribute";
            this.Load += new EventHandler(this.UserControlDateAttribute_Load);
            this.tableLayoutPanelDateAttribute.ResumeLayout(false);
            this.tableLayoutPanelDateAttribute.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
	}
}
