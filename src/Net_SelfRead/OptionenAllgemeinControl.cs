/*
 * A WinForms panel of general options that a host fills through the public properties and reads
 * back afterwards. Load copies each property into its control through InitializeControls, and the
 * event handlers then write each user change back into the same property. Controls that depend on
 * a checkbox are enabled or disabled to match it. The properties must therefore be set after
 * construction but before the control first loads.
 */
using Carbon.Configs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Carbon.Net_SelfRead
{
	public class OptionenAllgemeinControl : UserControl
	{
		private IContainer components;

		private Label LabelAllgemein;

		private CheckBox DeleteAllCarsCheck;

		private RadioButton radioDelAllCars_periodic;

		private RadioButton radioDelAllCars_systematic;

		private NumericUpDown numericUpDown_DelAllCars;

		private Label label_DelAllCars;

		private CheckBox loadsavefilteredcarsCheck;
        
		private RadioButton radioDoppelklick_Fzoeffnen;

		private RadioButton radioDoppelklick_Telnrwaehlen;

		private RadioButton radioDoppelklick_Fzoeffnen_Telnrwaehlen;

		private Label label_Doppelklick;

		private Panel panel1;

		private RadioButton saveVehiclesProgramStartDatetime;

		private RadioButton saveVehiclesOriginalDatetime;

		public CheckBox deleteSaleContractsAfterMaxDaysCheckBox;

		public bool loadsavefilteredcars { get; set; }

		public bool SaveOriginalFilteredVehicleDatetime { get; set; }

		public bool DeleteAllCarsList { get; set; }

		public int DeleteAllCarsList_eachquantity { get; set; }

		public bool DeleteAllCarsList_periodic { get; set; }

		public int DoubleclickBehavior { get; set; }

		public bool ShowAdditionalCategories { get; set; }

		public OptionenAllgemeinControl()
		{
			InitializeComponent();
			// The properties still hold their defaults here, so loadsavefilteredcars is false and
			// the two save-date radio buttons start disabled.
			SetVisibilities();			

			LabelAllgemein.BackColor = AppsColorTheme.LabelBackgroundColor;
			LabelAllgemein.ForeColor = AppsColorTheme.LabelTextColor;

			ChangeStateSaveVehiclesRadioButtons(loadsavefilteredcars);
		}

		private void OptionenAllgemeinControl_Load(object sender, EventArgs e)
		{			
			InitializeControls();
		}

		private void InitializeControls()
		{
			// When the flag is false the checkbox is left unchanged, and the save-date radio
			// buttons stay disabled from the constructor.
			if (loadsavefilteredcars)
			{
				loadsavefilteredcarsCheck.Checked = true;
			}
			if (DeleteAllCarsList)
			{
				DeleteAllCarsCheck.Checked = true;
			}
			// Called directly because the checkbox fires no event when Checked does not change,
			// for example when it stays false. Without this call the dependent controls would not
			// be enabled or disabled to match.
			DeleteAllCarsCheck_CheckedChanged(null, null);
			if (DeleteAllCarsList_periodic)
			{
				this.radioDelAllCars_periodic.Checked = true;
			}
			else
			{
				this.radioDelAllCars_systematic.Checked = true;
			}
			// Called directly because periodic is already checked by the designer, so re-checking
			// it fires no event to sync the property.
			this.radioDelAllCars_periodic_CheckedChanged(null, null);            
			// The value must lie within the designer range of 1000 to 20000; NumericUpDown throws
			// for values outside it, including the property's default of 0.
			this.numericUpDown_DelAllCars.Value = (decimal)this.DeleteAllCarsList_eachquantity;
            SetDoubleclickBehavior(DoubleclickBehavior);

			if (SaveOriginalFilteredVehicleDatetime)
			{
				ChangeCheckedSaveVehiclesRadioButtons(true, false);
			}
			else
			{
				ChangeCheckedSaveVehiclesRadioButtons(false, true);
			}
		}

		private void loadsavefilteredcarsCheck_CheckedChanged(object sender, EventArgs e)
		{
			if (loadsavefilteredcarsCheck.Checked)
			{
				loadsavefilteredcars = true;
				ChangeStateSaveVehiclesRadioButtons(true);
			}
			else
			{
				loadsavefilteredcars = false;
				ChangeStateSaveVehiclesRadioButtons(false);
			}
		}

		private void DeleteAllCarsCheck_CheckedChanged(object sender, EventArgs e)
		{
			if (DeleteAllCarsCheck.Checked)
			{
				DeleteAllCarsList = true;
			}
			else
			{
				DeleteAllCarsList = false;
			}

			// The dependent controls need the checkbox to be both checked and enabled.
			// EnabledChanged calls back into this handler, so disabling the checkbox elsewhere
			// also disables them.
			if (DeleteAllCarsList && DeleteAllCarsCheck.Enabled)
			{
				this.radioDelAllCars_periodic.Enabled = true;
				this.numericUpDown_DelAllCars.Enabled = true;
				this.label_DelAllCars.Enabled = true;
				this.radioDelAllCars_systematic.Enabled = true;
			}
			else
			{
				this.radioDelAllCars_periodic.Enabled = false;
				this.numericUpDown_DelAllCars.Enabled = false;
				this.label_DelAllCars.Enabled = false;
				this.radioDelAllCars_systematic.Enabled = false;
			}
		}

		private void numericUpDown_DelAllCars_ValueChanged(object sender, EventArgs e)
		{
			this.DeleteAllCarsList_eachquantity = (int)this.numericUpDown_DelAllCars.Value;
		}

		private void DeleteAllCarsCheck_EnabledChanged(object sender, EventArgs e)
		{
			this.DeleteAllCarsCheck_CheckedChanged(null, null);
		}

		private void radioDelAllCars_periodic_CheckedChanged(object sender, EventArgs e)
		{
			this.DeleteAllCarsList_periodic = this.radioDelAllCars_periodic.Checked;
		}

		private void radioDoppelklick_Fzoeffnen_Click(object sender, EventArgs e)
		{
			this.SetDoubleclickBehavior(1);
		}

		private void radioDoppelklick_Telnrwaehlen_Click(object sender, EventArgs e)
		{
			this.SetDoubleclickBehavior(2);
		}

		private void radioDoppelklick_Fzoeffnen_Telnrwaehlen_Click(object sender, EventArgs e)
		{
			this.SetDoubleclickBehavior(3);
		}

		/// <summary>
		/// The three radio buttons have AutoCheck off, so clicking one does not check it; this
		/// method keeps exactly one checked. Any value other than 1 to 3, such as 0, checks the
		/// first option but still stores the raw value, so DoubleclickBehavior becomes 0.
		/// </summary>
		private void SetDoubleclickBehavior(int behavior)
		{
			switch (behavior)
			{
				case 1:
					{
						this.radioDoppelklick_Fzoeffnen.Checked = true;
						this.radioDoppelklick_Telnrwaehlen.Checked = false;
						this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.Checked = false;
						break;
					}
				case 2:
					{
						this.radioDoppelklick_Telnrwaehlen.Checked = true;
						this.radioDoppelklick_Fzoeffnen.Checked = false;
						this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.Checked = false;
						break;
					}
				case 3:
					{
						this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.Checked = true;
						this.radioDoppelklick_Fzoeffnen.Checked = false;
						this.radioDoppelklick_Telnrwaehlen.Checked = false;
						break;
					}
				default:
					{
						this.radioDoppelklick_Fzoeffnen.Checked = true;
						this.radioDoppelklick_Telnrwaehlen.Checked = false;
						this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.Checked = false;
						break;
					}
			}
			this.DoubleclickBehavior = behavior;
		}

		private void ChangeStateSaveVehiclesRadioButtons(bool state)
		{
			saveVehiclesOriginalDatetime.Enabled = state;
			saveVehiclesProgramStartDatetime.Enabled = state;
		}

		/// <summary>
		/// Both buttons share panel1, so checking one through the user interface unchecks the other
		/// automatically.
		/// </summary>
		private void ChangeCheckedSaveVehiclesRadioButtons(bool originalChecked, bool programStartChecked)
		{
			saveVehiclesOriginalDatetime.Checked = originalChecked;
			saveVehiclesProgramStartDatetime.Checked = programStartChecked;
		}

		/// <summary>
		/// CheckedChanged also fires when the button is unchecked, and this handler does not check
		/// which case occurred.
		/// </summary>
		private void saveVehiclesOriginalDatetime_CheckedChanged(object sender, EventArgs e)
		{
			SaveOriginalFilteredVehicleDatetime = true;
		}

		private void saveVehiclesProgramStartDatetime_CheckedChanged(object sender, EventArgs e)
		{
			SaveOriginalFilteredVehicleDatetime = false;
		}

		private void SetVisibilities()
		{
			// The checkbox is still created and added to the control, only hidden, and it is
			// public so a host can reach it.
			deleteSaleContractsAfterMaxDaysCheckBox.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The designer values set here, such as the 5000 vehicle count, are overwritten in Load by
		/// the property values.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelAllgemein = new Label();
			this.DeleteAllCarsCheck = new CheckBox();
			this.radioDelAllCars_periodic = new RadioButton();
			this.radioDelAllCars_systematic = new RadioButton();
			this.numericUpDown_DelAllCars = new NumericUpDown();
			this.label_DelAllCars = new Label();
			this.loadsavefilteredcarsCheck = new CheckBox();
			this.radioDoppelklick_Fzoeffnen = new RadioButton();
			this.radioDoppelklick_Telnrwaehlen = new RadioButton();
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen = new RadioButton();
			this.label_Doppelklick = new Label();
			this.panel1 = new Panel();
			this.saveVehiclesProgramStartDatetime = new RadioButton();
			this.saveVehiclesOriginalDatetime = new RadioButton();
			this.deleteSaleContractsAfterMaxDaysCheckBox = new CheckBox();
			((ISupportInitialize)(this.numericUpDown_DelAllCars)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelAllgemein
			// 
			this.LabelAllgemein.BackColor = Color.Silver;
			this.LabelAllgemein.Dock = DockStyle.Top;
			this.LabelAllgemein.Location = new Point(0, 0);
			this.LabelAllgemein.Name = "LabelAllgemein";
			this.LabelAllgemein.Size = new Size(513, 20);
			this.LabelAllgemein.TabIndex = 13;
			this.LabelAllgemein.Text = "Allgemeine Optionen";
			this.LabelAllgemein.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// DeleteAllCarsCheck
			// 
			this.DeleteAllCarsCheck.AutoSize = true;
			this.DeleteAllCarsCheck.Location = new Point(3, 109);
			this.DeleteAllCarsCheck.Name = "DeleteAllCarsCheck";
			this.DeleteAllCarsCheck.Size = new Size(262, 17);
			this.DeleteAllCarsCheck.TabIndex = 14;
			this.DeleteAllCarsCheck.Text = "Liste \"Alle Fahrzeuge\" automatisch leeren";
			this.DeleteAllCarsCheck.UseVisualStyleBackColor = true;
			this.DeleteAllCarsCheck.CheckedChanged += new EventHandler(this.DeleteAllCarsCheck_CheckedChanged);
			this.DeleteAllCarsCheck.EnabledChanged += new EventHandler(this.DeleteAllCarsCheck_EnabledChanged);
			// 
			// radioDelAllCars_periodic
			// 
			this.radioDelAllCars_periodic.Checked = true;
			this.radioDelAllCars_periodic.Location = new Point(23, 132);
			this.radioDelAllCars_periodic.Name = "radioDelAllCars_periodic";
			this.radioDelAllCars_periodic.Size = new Size(46, 21);
			this.radioDelAllCars_periodic.TabIndex = 15;
			this.radioDelAllCars_periodic.TabStop = true;
			this.radioDelAllCars_periodic.Text = "Alle";
			this.radioDelAllCars_periodic.UseVisualStyleBackColor = true;
			this.radioDelAllCars_periodic.CheckedChanged += new EventHandler(this.radioDelAllCars_periodic_CheckedChanged);
			// 
			// radioDelAllCars_systematic
			// 
			this.radioDelAllCars_systematic.Location = new Point(23, 159);
			this.radioDelAllCars_systematic.Name = "radioDelAllCars_systematic";
			this.radioDelAllCars_systematic.Size = new Size(243, 21);
			this.radioDelAllCars_systematic.TabIndex = 16;
			this.radioDelAllCars_systematic.Text = "Abhängig von der Speicherauslastung";
			this.radioDelAllCars_systematic.UseVisualStyleBackColor = true;
			// 
			// numericUpDown_DelAllCars
			// 
			this.numericUpDown_DelAllCars.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDown_DelAllCars.Location = new Point(75, 132);
			this.numericUpDown_DelAllCars.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
			this.numericUpDown_DelAllCars.Minimum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDown_DelAllCars.Name = "numericUpDown_DelAllCars";
			this.numericUpDown_DelAllCars.Size = new Size(59, 21);
			this.numericUpDown_DelAllCars.TabIndex = 17;
			this.numericUpDown_DelAllCars.TextAlign = HorizontalAlignment.Right;
			this.numericUpDown_DelAllCars.Value = new decimal(new int[] { 5000, 0, 0, 0 });
			this.numericUpDown_DelAllCars.ValueChanged += new EventHandler(this.numericUpDown_DelAllCars_ValueChanged);
			// 
			// label_DelAllCars
			// 
			this.label_DelAllCars.Location = new Point(140, 132);
			this.label_DelAllCars.Name = "label_DelAllCars";
			this.label_DelAllCars.Size = new Size(81, 21);
			this.label_DelAllCars.TabIndex = 18;
			this.label_DelAllCars.Text = "Fahrzeuge";
			this.label_DelAllCars.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// loadsavefilteredcarsCheck
			// 
			this.loadsavefilteredcarsCheck.AutoSize = true;
			this.loadsavefilteredcarsCheck.Location = new Point(3, 28);
			this.loadsavefilteredcarsCheck.Name = "loadsavefilteredcarsCheck";
			this.loadsavefilteredcarsCheck.Size = new Size(260, 17);
			this.loadsavefilteredcarsCheck.TabIndex = 19;
			this.loadsavefilteredcarsCheck.Text = "Gefilterte Fahrzeuge speichern und laden (max. letzten 1000)";
			this.loadsavefilteredcarsCheck.UseVisualStyleBackColor = true;
			this.loadsavefilteredcarsCheck.CheckedChanged += new EventHandler(this.loadsavefilteredcarsCheck_CheckedChanged);
			// 
			// radioDoppelklick_Fzoeffnen
			// 
			this.radioDoppelklick_Fzoeffnen.AutoCheck = false;
			this.radioDoppelklick_Fzoeffnen.AutoSize = true;
			this.radioDoppelklick_Fzoeffnen.Checked = true;
			this.radioDoppelklick_Fzoeffnen.Location = new Point(23, 213);
			this.radioDoppelklick_Fzoeffnen.Name = "radioDoppelklick_Fzoeffnen";
			this.radioDoppelklick_Fzoeffnen.Size = new Size(129, 17);
			this.radioDoppelklick_Fzoeffnen.TabIndex = 22;
			this.radioDoppelklick_Fzoeffnen.Text = "nur Inserat öffnen";
			this.radioDoppelklick_Fzoeffnen.UseVisualStyleBackColor = true;
			this.radioDoppelklick_Fzoeffnen.Click += new EventHandler(this.radioDoppelklick_Fzoeffnen_Click);
			// 
			// radioDoppelklick_Telnrwaehlen
			// 
			this.radioDoppelklick_Telnrwaehlen.AutoCheck = false;
			this.radioDoppelklick_Telnrwaehlen.AutoSize = true;
			this.radioDoppelklick_Telnrwaehlen.Location = new Point(23, 236);
			this.radioDoppelklick_Telnrwaehlen.Name = "radioDoppelklick_Telnrwaehlen";
			this.radioDoppelklick_Telnrwaehlen.Size = new Size(181, 17);
			this.radioDoppelklick_Telnrwaehlen.TabIndex = 23;
			this.radioDoppelklick_Telnrwaehlen.Text = "nur Telefonnummer wählen";
			this.radioDoppelklick_Telnrwaehlen.UseVisualStyleBackColor = true;
			this.radioDoppelklick_Telnrwaehlen.Click += new EventHandler(this.radioDoppelklick_Telnrwaehlen_Click);
			// 
			// radioDoppelklick_Fzoeffnen_Telnrwaehlen
			// 
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.AutoCheck = false;
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.AutoSize = true;
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.Location = new Point(23, 259);
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.Name = "radioDoppelklick_Fzoeffnen_Telnrwaehlen";
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.Size = new Size(268, 17);
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.TabIndex = 24;
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.Text = "Inserat öffnen und Telefonnummer wählen";
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.UseVisualStyleBackColor = true;
			this.radioDoppelklick_Fzoeffnen_Telnrwaehlen.Click += new EventHandler(this.radioDoppelklick_Fzoeffnen_Telnrwaehlen_Click);
			// 
			// label_Doppelklick
			// 
			this.label_Doppelklick.AutoSize = true;
			this.label_Doppelklick.Location = new Point(0, 197);
			this.label_Doppelklick.Name = "label_Doppelklick";
			this.label_Doppelklick.Size = new Size(283, 13);
			this.label_Doppelklick.TabIndex = 25;
			this.label_Doppelklick.Text = "Bei Doppelklick/Eingabetaste auf ein Fahrzeug...";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.saveVehiclesProgramStartDatetime);
			this.panel1.Controls.Add(this.saveVehiclesOriginalDatetime);
			this.panel1.Location = new Point(23, 52);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(260, 51);
			this.panel1.TabIndex = 26;
			// 
			// saveVehiclesProgramStartDatetime
			// 
			this.saveVehiclesProgramStartDatetime.AutoSize = true;
			this.saveVehiclesProgramStartDatetime.Location = new Point(4, 28);
			this.saveVehiclesProgramStartDatetime.Name = "saveVehiclesProgramStartDatetime";
			this.saveVehiclesProgramStartDatetime.Size = new Size(251, 17);
			this.saveVehiclesProgramStartDatetime.TabIndex = 1;
			this.saveVehiclesProgramStartDatetime.Text = "Datum und Uhrzeit vom Programmstart";
			this.saveVehiclesProgramStartDatetime.UseVisualStyleBackColor = true;
			this.saveVehiclesProgramStartDatetime.CheckedChanged += new EventHandler(this.saveVehiclesProgramStartDatetime_CheckedChanged);
			// 
			// saveVehiclesOriginalDatetime
			// 
			this.saveVehiclesOriginalDatetime.AutoSize = true;
			this.saveVehiclesOriginalDatetime.Checked = true;
			this.saveVehiclesOriginalDatetime.Location = new Point(4, 4);
			this.saveVehiclesOriginalDatetime.Name = "saveVehiclesOriginalDatetime";
			this.saveVehiclesOriginalDatetime.Size = new Size(250, 17);
			this.saveVehiclesOriginalDatetime.TabIndex = 0;
			this.saveVehiclesOriginalDatetime.TabStop = true;
			this.saveVehiclesOriginalDatetime.Text = "Original Datum und Uhrzeit beibehalten";
			this.saveVehiclesOriginalDatetime.UseVisualStyleBackColor = true;
			this.saveVehiclesOriginalDatetime.CheckedChanged += new EventHandler(this.saveVehiclesOriginalDatetime_CheckedChanged);
			// 
			// deleteSaleContractsAfterMaxDaysCheckBox
			// 
			this.deleteSaleContractsAfterMaxDaysCheckBox.AutoSize = true;
			this.deleteSaleContractsAfterMaxDaysCheckBox.Location = new Point(4, 292);
			this.deleteSaleContractsAfterMaxDaysCheckBox.Name = "deleteSaleContractsAfterMaxDaysCheckBox";
			this.deleteSaleContractsAfterMaxDaysCheckBox.Size = new Size(413, 17);
			this.deleteSaleContractsAfterMaxDaysCheckBox.TabIndex = 27;
			this.deleteSaleContractsAfterMaxDaysCheckBox.Text = "Kaufverträge (.pdf), die älter als 30 Tage sind, automatisch löschen";
			this.deleteSaleContractsAfterMaxDaysCheckBox.UseVisualStyleBackColor = true;
			// 
			// OptionenAllgemeinControl
			// 
			this.AutoScaleDimensions = new SizeF(7F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.deleteSaleContractsAfterMaxDaysCheckBox);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label_Doppelklick);
			this.Controls.Add(this.radioDoppelklick_Fzoeffnen_Telnrwaehlen);
			this.Controls.Add(this.radioDoppelklick_Telnrwaehlen);
			this.Controls.Add(this.radioDoppelklick_Fzoeffnen);
			this.Controls.Add(this.loadsavefilteredcarsCheck);
			this.Controls.Add(this.label_DelAllCars);
			this.Controls.Add(this.numericUpDown_DelAllCars);
			this.Controls.Add(this.radioDelAllCars_systematic);
			this.Controls.Add(this.radioDelAllCars_periodic);
			this.Controls.Add(this.DeleteAllCarsCheck);
			this.Controls.Add(this.LabelAllgemein);
			this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Name = "OptionenAllgemeinControl";
			this.Size = new Size(513, 414);
			this.Load += new EventHandler(this.OptionenAllgemeinControl_Load);
			((ISupportInitialize)(this.numericUpDown_DelAllCars)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
