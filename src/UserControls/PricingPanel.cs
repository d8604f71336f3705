/*
 * Edits the pricing part of a filter: a checkbox that turns pricing on, and a min/max margin pair
 * that is enabled only while the checkbox is ticked. ReadFilter copies a FilterContainer into the
 * controls and WriteFilter copies them back. In both directions, 0 stands for an unset margin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;
using Carbon.Helpers;
using Carbon.IxneNia.Views.CustomControls;

namespace Carbon.UserControls
{
	public class PricingPanel : UserControl
	{
		private IContainer components;
		private Label genericHeaderLabel;
		internal CheckBox doPricingForFilteredVehiclesCheckBox;
		private Label marginLabel;
		internal NumericTextBoxWithMinus priceMarginMaxTextBox;
		internal NumericTextBoxWithMinus priceMarginMinTextBox;

		public PricingPanel()
		{
			this.InitializeComponent();

			this.genericHeaderLabel.BackColor = AppsColorTheme.LabelBackgroundColor;
			this.genericHeaderLabel.ForeColor = AppsColorTheme.LabelTextColor;
		}

		/// <summary>
		/// Fires on user toggles and also on ReadFilter's assignment when the value actually
		/// changes.
		/// </summary>
		private void OnPricingForFilteredVehiclesCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			this.SetControlEnabled(this.doPricingForFilteredVehiclesCheckBox.Checked);
		}

		/// <summary>
		/// Public so a host can grey out the margin inputs on its own; the checkbox itself is never
		/// disabled here.
		/// </summary>
		public void SetControlEnabled(bool state)
		{
			this.marginLabel.Enabled = state;
			this.priceMarginMaxTextBox.Enabled = state;
			this.priceMarginMinTextBox.Enabled = state;
		}

		/// <summary> Shows the filter's pricing flag and margins; an unset margin (0) leaves its box empty. </summary>
		public void ReadFilter(DataModel.FilterContainer filter)
		{
			this.doPricingForFilteredVehiclesCheckBox.Checked = filter.DoPricingForFilteredVehicles;
			// Called explicitly because assigning an unchanged Checked value raises no
			// CheckedChanged, so the handler alone would not guarantee the enabled state matches
			// the filter.
			this.SetControlEnabled(filter.DoPricingForFilteredVehicles);
			this.priceMarginMinTextBox.Text = filter.PriceMarginMin != 0 ? filter.PriceMarginMin.ToString() : "";
			this.priceMarginMaxTextBox.Text = filter.PriceMarginMax != 0 ? filter.PriceMarginMax.ToString() : "";
		}

		/// <summary> An empty or unreadable margin is stored as 0. </summary>
		public void WriteFilter(DataModel.FilterContainer filter)
		{
			int value;
			filter.DoPricingForFilteredVehicles = this.doPricingForFilteredVehiclesCheckBox.Checked;
			// Example: "-15" stores -15, while "" or text that int cannot parse stores 0, which
			// ReadFilter shows again as an empty box.
			filter.PriceMarginMin = int.TryParse(this.priceMarginMinTextBox.Text, out value) ? value : 0;
			filter.PriceMarginMax = int.TryParse(this.priceMarginMaxTextBox.Text, out value) ? value : 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.genericHeaderLabel = new Label();
			this.doPricingForFilteredVehiclesCheckBox = new CheckBox();
			this.marginLabel = new Label();
			this.priceMarginMaxTextBox = new NumericTextBoxWithMinus();
			this.priceMarginMinTextBox = new NumericTextBoxWithMinus();
			this.SuspendLayout();
			// 
			// genericHeaderLabel
			// 
			this.genericHeaderLabel.BackColor = Color.LightGray;
			this.genericHeaderLabel.Location = new Point(0, 0);
			this.genericHeaderLabel.Margin = new Padding(0);
			this.genericHeaderLabel.Name = "genericHeaderLabel";
			this.genericHeaderLabel.Size = new Size(660, 21);
			this.genericHeaderLabel.TabIndex = 195;
			this.genericHeaderLabel.Text = "Einpreisung";
			this.genericHeaderLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// doPricingForFilteredVehiclesCheckBox
			// 
			this.doPricingForFilteredVehiclesCheckBox.AutoSize = true;
			this.doPricingForFilteredVehiclesCheckBox.Location = new Point(6, 34);
			this.doPricingForFilteredVehiclesCheckBox.Name = "doPricingForFilteredVehiclesCheckBox";
			this.doPricingForFilteredVehiclesCheckBox.Size = new Size(204, 17);
			this.doPricingForFilteredVehiclesCheckBox.TabIndex = 209;
			this.doPricingForFilteredVehiclesCheckBox.Text = "Gefilterte Fahrzeuge einpreisen";
			this.doPricingForFilteredVehiclesCheckBox.UseVisualStyleBackColor = true;
			this.doPricingForFilteredVehiclesCheckBox.CheckedChanged += new EventHandler(this.OnPricingForFilteredVehiclesCheckBoxCheckedChanged);
			// 
			// marginLabel
			// 
			this.marginLabel.Enabled = false;
			this.marginLabel.Location = new Point(3, 68);
			this.marginLabel.Name = "marginLabel";
			this.marginLabel.Size = new Size(102, 21);
			this.marginLabel.TabIndex = 212;
			this.marginLabel.Text = "Marge von - bis";
			this.marginLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// priceMarginMaxTextBox
			// 
			this.priceMarginMaxTextBox.Enabled = false;
			this.priceMarginMaxTextBox.Location = new Point(245, 68);
			this.priceMarginMaxTextBox.MaxLength = 7;
			this.priceMarginMaxTextBox.Name = "priceMarginMaxTextBox";
			this.priceMarginMaxTextBox.Size = new Size(104, 21);
			this.priceMarginMaxTextBox.TabIndex = 211;
			this.priceMarginMaxTextBox.TextAlign = HorizontalAlignment.Right;
			// 
			// priceMarginMinTextBox
			// 
			this.priceMarginMinTextBox.Enabled = false;
			this.priceMarginMinTextBox.Location = new Point(121, 68);
			this.priceMarginMinTextBox.MaxLength = 8;
			this.priceMarginMinTextBox.Name = "priceMarginMinTextBox";
			this.priceMarginMinTextBox.Size = new Size(104, 21);
			this.priceMarginMinTextBox.TabIndex = 210;
			this.priceMarginMinTextBox.TextAlign = HorizontalAlignment.Right;
			// 
			// PricingPanel
			// 
			this.AutoScaleDimensions = new SizeF(7F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.marginLabel);
			this.Controls.Add(this.priceMarginMaxTextBox);
			this.Controls.Add(this.priceMarginMinTextBox);
			this.Controls.Add(this.doPricingForFilteredVehiclesCheckBox);
			this.Controls.Add(this.genericHeaderLabel);
			this.Font = new Font("Verdana", 8.25F);
			this.Name = "PricingPanel";
			this.Size = new Size(660, 635);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
