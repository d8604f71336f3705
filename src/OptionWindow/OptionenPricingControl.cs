/*
 * Provides the pricing section of the options window: two settings (include damaged vehicles,
 * pricing postcode) and four colours for positive and negative margins. The public properties are
 * how the owner exchanges values with the control. They have to be set before the Load event,
 * which copies them into the checkbox, the text box and four swatch labels that show each colour
 * as their background. After that, the change and click handlers write user edits straight back
 * into the properties. One shared ColorDialog serves all four colour buttons through SelectColor.
 */
namespace Carbon.OptionWindow
{
    using Carbon.Configs;
    using Carbon.IxneNia.Views.CustomControls;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Einpreisung settings.
    /// </summary>
    public class OptionenPricingControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label LabelPricing;
        private CheckBox includeDamagedVehiclesInAutomaticPricingCheckBox;
        private Label zipCodeLabel;
        private NumericTextBoxWithMinus zipCodeTextBox;
        private Label pricingPositiveMargingBackgroundColorLabel;
        private Button pricingPositiveMargingBackgroundColorButton;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label pricingPositiveMargingTextColorLabel;
        private Button pricingPositiveMargingTextColorButton;
        private Label pricingNegativeMargingBackgroundColorLabel;
        private Button pricingNegativeMargingBackgroundColorButton;
        private Label pricingNegativeMargingTextColorLabel;
        private Button pricingNegativeMargingTextColorButton;
        /// <summary>
        /// Shared by all four colour buttons, so its Color and CustomColors carry over from one
        /// pick to the next.
        /// </summary>
        private ColorDialog colorDialog;

        /// <summary>
        /// Gets or sets the zip code.
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not damaged vehicles should be included in automatic pricing.
        /// </summary>
        public bool IncludeDamagedVehiclesInAutomaticPricing { get; set; }

        /// <summary>
        /// Gets or sets the pricing positive marging background color.
        /// </summary>
        /// <value>
        /// The pricing positive marging background color.
        /// </value>
        public Color PricingPositiveMargingBackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the pricing positive marging text color.
        /// </summary>
        /// <value>
        /// The pricing positive marging text color.
        /// </value>
        public Color PricingPositiveMargingTextColor { get; set; }

        /// <summary>
        /// Gets or sets the pricing negative marging background color.
        /// </summary>
        /// <value>
        /// The pricing negative marging background color.
        /// </value>
        public Color PricingNegativeMargingBackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the pricing negative marging text color.
        /// </summary>
        /// <value>
        /// The pricing negative marging text color.
        /// </value>
        public Color PricingNegativeMargingTextColor { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionenPricingControl"/> class.
        /// </summary>
        public OptionenPricingControl()
        {
            // The theme colours are applied after InitializeComponent, so they override the Silver
            // background set in the designer code.
            this.InitializeComponent();
            this.LabelPricing.BackColor = AppsColorTheme.LabelBackgroundColor;
            this.LabelPricing.ForeColor = AppsColorTheme.LabelTextColor;
        }

        /// <summary>
        /// Event is raised when the control has loaded.
        /// </summary>
        /// <param name="sender">Caller object</param>
        /// <param name="e">EventArgs</param>
        private void OptionenEinpreisungControlLoad(object sender, EventArgs e)
        {
            // Runs once when the control loads; property values set after this point do not reach
            // the controls.
            this.includeDamagedVehiclesInAutomaticPricingCheckBox.Checked = this.IncludeDamagedVehiclesInAutomaticPricing;
            this.zipCodeTextBox.Text = this.ZipCode;
            this.pricingPositiveMargingBackgroundColorLabel.BackColor = this.PricingPositiveMargingBackgroundColor;
            this.pricingPositiveMargingTextColorLabel.BackColor = this.PricingPositiveMargingTextColor;
            this.pricingNegativeMargingBackgroundColorLabel.BackColor = this.PricingNegativeMargingBackgroundColor;
            this.pricingNegativeMargingTextColorLabel.BackColor = this.PricingNegativeMargingTextColor;
        }

        private void OnIncludeDamagedVehiclesInAutomaticPricingBoxCheckedChanged(object sender, EventArgs e)
        {
            // Keeps the property in step with every user toggle, so the owner can read it at any
            // time without a save step.
            this.IncludeDamagedVehiclesInAutomaticPricing = this.includeDamagedVehiclesInAutomaticPricingCheckBox.Checked;
        }

        private void OnZipCodeTextBoxTextChanged(object sender, EventArgs e)
        {
            // Trimmed on every keystroke, so " 12345 " is stored as "12345" while the box still
            // shows the spaces.
            this.ZipCode = this.zipCodeTextBox.Text.Trim();
        }

        private void OnPricingPositiveMargingBackgroundColorButtonClick(object sender, EventArgs e)
        {
            // The dialog's Color is read directly; it equals the returned value whenever HasValue
            // is true. The same pattern repeats in the three handlers below.
            Color? color = this.SelectColor(this.PricingPositiveMargingBackgroundColor);

            if (color.HasValue)
            {
                this.PricingPositiveMargingBackgroundColor = this.colorDialog.Color;
                this.pricingPositiveMargingBackgroundColorLabel.BackColor = this.colorDialog.Color;
            }
        }

        private void OnPricingPositiveMargingTextColorButtonClick(object sender, EventArgs e)
        {
            Color? color = this.SelectColor(this.PricingPositiveMargingTextColor);

            if (color.HasValue)
            {
                this.PricingPositiveMargingTextColor = this.colorDialog.Color;
                this.pricingPositiveMargingTextColorLabel.BackColor = this.colorDialog.Color;
            }
        }

        private void OnPricingNegativeMargingBackgroundColorButtonClick(object sender, EventArgs e)
        {
            Color? color = this.SelectColor(this.PricingNegativeMargingBackgroundColor);

            if (color.HasValue)
            {
                this.PricingNegativeMargingBackgroundColor = this.colorDialog.Color;
                this.pricingNegativeMargingBackgroundColorLabel.BackColor = this.colorDialog.Color;
            }
        }

        private void OnPricingNegativeMargingTextColorButtonClick(object sender, EventArgs e)
        {
            Color? color = this.SelectColor(this.PricingNegativeMargingTextColor);

            if (color.HasValue)
            {
                this.PricingNegativeMargingTextColor = this.colorDialog.Color;
                this.pricingNegativeMargingTextColorLabel.BackColor = this.colorDialog.Color;
            }
        }

        /// <summary>
        /// Returns the picked colour, or null when the dialog is closed with anything other than
        /// OK, so the caller keeps the old value on cancel.
        /// </summary>
        private Color? SelectColor(Color referenceColor)
        {
            Color? selectedColor = null;
            // Only the first custom-colour slot is seeded with the current colour; the dialog's
            // selected Color is not set and keeps its previous value.
            this.colorDialog.CustomColors = new int[] { this.ColorToColorref(referenceColor) };
            DialogResult dialogResult = this.colorDialog.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                selectedColor = this.colorDialog.Color;
            }
                
            return selectedColor;
        }

        private Int32 ColorToColorref(System.Drawing.Color clr)
        {
            // Packs the colour as a Win32 COLORREF with red in the low byte, as
            // ColorDialog.CustomColors expects; for example R=0x12, G=0x34, B=0x56 gives 0x563412.
            // Alpha is dropped.
            return clr.R | (clr.G << 8) | (clr.B << 16);
        }

        /// <summary>
        /// Disposes any resources used by this control.
        /// </summary>
        /// <param name="disposing">True if managed resources must be released as well.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls and the colour
            // dialog are disposed through the base class and the Controls collection as WinForms
            // provides.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inits the <see cref="OptionenPricingControl"/> control with its child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelPricing = new System.Windows.Forms.Label();
            this.includeDamagedVehiclesInAutomaticPricingCheckBox = new System.Windows.Forms.CheckBox();
            this.zipCodeLabel = new System.Windows.Forms.Label();
            this.zipCodeTextBox = new Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus();
            this.pricingPositiveMargingBackgroundColorLabel = new System.Windows.Forms.Label();
            this.pricingPositiveMargingBackgroundColorButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pricingPositiveMargingTextColorLabel = new System.Windows.Forms.Label();
            this.pricingPositiveMargingTextColorButton = new System.Windows.Forms.Button();
            this.pricingNegativeMargingBackgroundColorLabel = new System.Windows.Forms.Label();
            this.pricingNegativeMargingBackgroundColorButton = new System.Windows.Forms.Button();
            this.pricingNegativeMargingTextColorLabel = new System.Windows.Forms.Label();
            this.pricingNegativeMargingTextColorButton = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // LabelPricing
            // 
            this.LabelPricing.BackColor = System.Drawing.Color.Silver;
            this.LabelPricing.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelPricing.Location = new System.Drawing.Point(0, 0);
            this.LabelPricing.Name = "LabelPricing";
            this.LabelPricing.Size = new System.Drawing.Size(513, 20);
            this.LabelPricing.TabIndex = 14;
            this.LabelPricing.Text = "Einpreisung";
            this.LabelPricing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // includeDamagedVehiclesInAutomaticPricingCheckBox
            // 
            this.includeDamagedVehiclesInAutomaticPricingCheckBox.AutoSize = true;
            this.includeDamagedVehiclesInAutomaticPricingCheckBox.Location = new System.Drawing.Point(6, 155);
            this.includeDamagedVehiclesInAutomaticPricingCheckBox.Name = "includeDamagedVehiclesInAutomaticPricingCheckBox";
            this.includeDamagedVehiclesInAutomaticPricingCheckBox.Size = new System.Drawing.Size(282, 17);
            this.includeDamagedVehiclesInAutomaticPricingCheckBox.TabIndex = 26;
            this.includeDamagedVehiclesInAutomaticPricingCheckBox.Text = "Unfallfahrzeuge auch automatisch einpreisen";
            this.includeDamagedVehiclesInAutomaticPricingCheckBox.UseVisualStyleBackColor = true;
            this.includeDamagedVehiclesInAutomaticPricingCheckBox.CheckedChanged += new System.EventHandler(this.OnIncludeDamagedVehiclesInAutomaticPricingBoxCheckedChanged);
            // 
            // zipCodeLabel
            // 
            this.zipCodeLabel.AutoSize = true;
            this.zipCodeLabel.Location = new System.Drawing.Point(3, 181);
            this.zipCodeLabel.Name = "zipCodeLabel";
            this.zipCodeLabel.Size = new System.Drawing.Size(161, 13);
            this.zipCodeLabel.TabIndex = 28;
            this.zipCodeLabel.Text = "Postleitzahl für Einpreisung";
            // 
            // zipCodeTextBox
            // 
            this.zipCodeTextBox.Location = new System.Drawing.Point(6, 200);
            this.zipCodeTextBox.Name = "zipCodeTextBox";
            this.zipCodeTextBox.Size = new System.Drawing.Size(158, 21);
            this.zipCodeTextBox.TabIndex = 27;
            this.zipCodeTextBox.TextChanged += new System.EventHandler(this.OnZipCodeTextBoxTextChanged);
            // 
            // pricingPositiveMargingBackgroundColorLabel
            // 
            this.pricingPositiveMargingBackgroundColorLabel.BackColor = System.Drawing.Color.Black;
            this.pricingPositiveMargingBackgroundColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pricingPositiveMargingBackgroundColorLabel.Location = new System.Drawing.Point(464, 28);
            this.pricingPositiveMargingBackgroundColorLabel.Name = "pricingPositiveMargingBackgroundColorLabel";
            this.pricingPositiveMargingBackgroundColorLabel.Size = new System.Drawing.Size(24, 21);
            this.pricingPositiveMargingBackgroundColorLabel.TabIndex = 59;
            // 
            // pricingPositiveMargingBackgroundColorButton
            // 
            this.pricingPositiveMargingBackgroundColorButton.Location = new System.Drawing.Point(314, 26);
            this.pricingPositiveMargingBackgroundColorButton.Name = "pricingPositiveMargingBackgroundColorButton";
            this.pricingPositiveMargingBackgroundColorButton.Size = new System.Drawing.Size(132, 23);
            this.pricingPositiveMargingBackgroundColorButton.TabIndex = 58;
            this.pricingPositiveMargingBackgroundColorButton.Text = "Farbe auswählen";
            this.pricingPositiveMargingBackgroundColorButton.UseVisualStyleBackColor = true;
            this.pricingPositiveMargingBackgroundColorButton.Click += new System.EventHandler(this.OnPricingPositiveMargingBackgroundColorButtonClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(194, 13);
            this.label1.TabIndex = 60;
            this.label1.Text = "Primäre Farbe für positive Marge";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(199, 13);
            this.label2.TabIndex = 61;
            this.label2.Text = "Primäre Farbe für negative Marge";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(211, 13);
            this.label3.TabIndex = 62;
            this.label3.Text = "Sekundäre Farbe für positive Marge";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 118);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(216, 13);
            this.label4.TabIndex = 63;
            this.label4.Text = "Sekundäre Farbe für negative Marge";
            // 
            // pricingPositiveMargingTextColorLabel
            // 
            this.pricingPositiveMargingTextColorLabel.BackColor = System.Drawing.Color.Black;
            this.pricingPositiveMargingTextColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pricingPositiveMargingTextColorLabel.Location = new System.Drawing.Point(464, 57);
            this.pricingPositiveMargingTextColorLabel.Name = "pricingPositiveMargingTextColorLabel";
            this.pricingPositiveMargingTextColorLabel.Size = new System.Drawing.Size(24, 21);
            this.pricingPositiveMargingTextColorLabel.TabIndex = 65;
            // 
            // pricingPositiveMargingTextColorButton
            // 
            this.pricingPositiveMargingTextColorButton.Location = new System.Drawing.Point(314, 55);
            this.pricingPositiveMargingTextColorButton.Name = "pricingPositiveMargingTextColorButton";
            this.pricingPositiveMargingTextColorButton.Size = new System.Drawing.Size(132, 23);
            this.pricingPositiveMargingTextColorButton.TabIndex = 64;
            this.pricingPositiveMargingTextColorButton.Text = "Farbe auswählen";
            this.pricingPositiveMargingTextColorButton.UseVisualStyleBackColor = true;
            this.pricingPositiveMargingTextColorButton.Click += new System.EventHandler(this.OnPricingPositiveMargingTextColorButtonClick);
            // 
            // pricingNegativeMargingBackgroundColorLabel
            // 
            this.pricingNegativeMargingBackgroundColorLabel.BackColor = System.Drawing.Color.Black;
            this.pricingNegativeMargingBackgroundColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pricingNegativeMargingBackgroundColorLabel.Location = new System.Drawing.Point(464, 86);
            this.pricingNegativeMargingBackgroundColorLabel.Name = "pricingNegativeMargingBackgroundColorLabel";
            this.pricingNegativeMargingBackgroundColorLabel.Size = new System.Drawing.Size(24, 21);
            this.pricingNegativeMargingBackgroundColorLabel.TabIndex = 67;
            // 
            // pricingNegativeMargingBackgroundColorButton
            // 
            this.pricingNegativeMargingBackgroundColorButton.Location = new System.Drawing.Point(314, 84);
            this.pricingNegativeMargingBackgroundColorButton.Name = "pricingNegativeMargingBackgroundColorButton";
            this.pricingNegativeMargingBackgroundColorButton.Size = new System.Drawing.Size(132, 23);
            this.pricingNegativeMargingBackgroundColorButton.TabIndex = 66;
            this.pricingNegativeMargingBackgroundColorButton.Text = "Farbe auswählen";
            this.pricingNegativeMargingBackgroundColorButton.UseVisualStyleBackColor = true;
            this.pricingNegativeMargingBackgroundColorButton.Click += new System.EventHandler(this.OnPricingNegativeMargingBackgroundColorButtonClick);
            // 
            // pricingNegativeMargingTextColorLabel
            // 
            this.pricingNegativeMargingTextColorLabel.BackColor = System.Drawing.Color.Black;
            this.pricingNegativeMargingTextColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pricingNegativeMargingTextColorLabel.Location = new System.Drawing.Point(464, 115);
            this.pricingNegativeMargingTextColorLabel.Name = "pricingNegativeMargingTextColorLabel";
            this.pricingNegativeMargingTextColorLabel.Size = new System.Drawing.Size(24, 21);
            this.pricingNegativeMargingTextColorLabel.TabIndex = 69;
            // 
            // pricingNegativeMargingTextColorButton
            // 
            this.pricingNegativeMargingTextColorButton.Location = new System.Drawing.Point(314, 113);
            this.pricingNegativeMargingTextColorButton.Name = "pricingNegativeMargingTextColorButton";
            this.pricingNegativeMargingTextColorButton.Size = new System.Drawing.Size(132, 23);
            this.pricingNegativeMargingTextColorButton.TabIndex = 68;
            this.pricingNegativeMargingTextColorButton.Text = "Farbe auswählen";
            this.pricingNegativeMargingTextColorButton.UseVisualStyleBackColor = true;
            this.pricingNegativeMargingTextColorButton.Click += new System.EventHandler(this.OnPricingNegativeMargingTextColorButtonClick);
            // 
            // OptionenPricingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pricingNegativeMargingTextColorLabel);
            this.Controls.Add(this.pricingNegativeMargingTextColorButton);
            this.Controls.Add(this.pricingNegativeMargingBackgroundColorLabel);
            this.Controls.Add(this.pricingNegativeMargingBackgroundColorButton);
            this.Controls.Add(this.pricingPositiveMargingTextColorLabel);
            this.Controls.Add(this.pricingPositiveMargingTextColorButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pricingPositiveMargingBackgroundColorLabel);
            this.Controls.Add(this.pricingPositiveMargingBackgroundColorButton);
            this.Controls.Add(this.zipCodeLabel);
            this.Controls.Add(this.zipCodeTextBox);
            this.Controls.Add(this.includeDamagedVehiclesInAutomaticPricingCheckBox);
            this.Controls.Add(this.LabelPricing);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Name = "OptionenPricingControl";
            this.Size = new System.Drawing.Size(513, 362);
            this.Load += new System.EventHandler(this.OptionenEinpreisungControlLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
