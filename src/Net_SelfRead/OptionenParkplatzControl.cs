/*
 * Edits two parking-lot display options, held in two bool fields behind public properties: whether
 * vehicle details are shown, and whether they are split horizontally. A caller sets the properties
 * before the control loads, and the Load handler then copies them into the check box and radio
 * buttons through setControls. User changes flow back into the fields through the CheckedChanged
 * handlers, so the properties can be read afterwards to get the chosen values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;
using System.Management;
using System.Data.SqlClient;

namespace Carbon.Net_SelfRead
{
    public class OptionenParkplatzControl : UserControl
    {
        private bool _activeFahrzeugdetailsParkplatz;
        private bool _splitorientationParkplatzFz_Fzdetails_ishorizontal;

        private System.ComponentModel.IContainer components;
        private Label LabelParkplatz;
        private RadioButton radioFzdetailsvertikal;
        private RadioButton radioFzdetailshorizontal;
        private CheckBox activeFahrzeugdetailsCheck;

        public bool activeFahrzeugdetailsParkplatz
        {
            get { return _activeFahrzeugdetailsParkplatz; }
            set { _activeFahrzeugdetailsParkplatz = value; }
        }

        public bool splitorientationParkplatzFz_Fzdetails_ishorizontal
        {
            get { return _splitorientationParkplatzFz_Fzdetails_ishorizontal; }
            set { _splitorientationParkplatzFz_Fzdetails_ishorizontal = value; }
        }

        public OptionenParkplatzControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the theme colours replace the silver the
            // designer sets.
            LabelParkplatz.BackColor = AppsColorTheme.LabelBackgroundColor;
            LabelParkplatz.ForeColor = AppsColorTheme.LabelTextColor;
        }

        private void OptionenParkplatzControl_Load(object sender, EventArgs e)
        {
            setControls();
        }

        /// <summary>
        /// Pushes the field state into the widgets. The orientation radios are enabled only while
        /// details are active, but their checked state is set either way.
        /// </summary>
        private void setControls()
        {
            if (_activeFahrzeugdetailsParkplatz)
            {
                activeFahrzeugdetailsCheck.Checked = true;
                radioFzdetailshorizontal.Enabled = true;
                radioFzdetailsvertikal.Enabled = true;

            }
            else
            {
                activeFahrzeugdetailsCheck.Checked = false;
                radioFzdetailshorizontal.Enabled = false;
                radioFzdetailsvertikal.Enabled = false;
            }

            if (_splitorientationParkplatzFz_Fzdetails_ishorizontal)
                radioFzdetailshorizontal.Checked = true;
            else
                radioFzdetailsvertikal.Checked = true;

        }

        private void activeFahrzeugdetailsCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (activeFahrzeugdetailsCheck.Checked)

                _activeFahrzeugdetailsParkplatz = true;
            else
                _activeFahrzeugdetailsParkplatz = false;

            // Re-syncs which radios are enabled. Setting Checked to its current value raises no
            // event, so this call does not recurse.
            setControls();
        }

        /// <summary>
        /// Only the horizontal radio has a handler. Checking vertical unchecks horizontal in the
        /// same group, which fires this handler with Checked false and stores false.
        /// </summary>
        private void radioFzdetailshorizontal_CheckedChanged(object sender, EventArgs e)
        {
            if (radioFzdetailshorizontal.Checked)
                _splitorientationParkplatzFz_Fzdetails_ishorizontal = true;
            else
                _splitorientationParkplatzFz_Fzdetails_ishorizontal = false;
        }

        #region Vom Designer generierter Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LabelParkplatz = new System.Windows.Forms.Label();
            this.radioFzdetailsvertikal = new System.Windows.Forms.RadioButton();
            this.radioFzdetailshorizontal = new System.Windows.Forms.RadioButton();
            this.activeFahrzeugdetailsCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // LabelParkplatz
            this.LabelParkplatz.BackColor = System.Drawing.Color.Silver;
            this.LabelParkplatz.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelParkplatz.Location = new System.Drawing.Point(0, 0);
            this.LabelParkplatz.Name = "LabelParkplatz";
            this.LabelParkplatz.Size = new System.Drawing.Size(513, 20);
            this.LabelParkplatz.TabIndex = 15;
            this.LabelParkplatz.Text = "Parkplatz Optionen";
            this.LabelParkplatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // radioFzdetailsvertikal
            this.radioFzdetailsvertikal.AutoSize = true;
            this.radioFzdetailsvertikal.Location = new System.Drawing.Point(22, 69);
            this.radioFzdetailsvertikal.Name = "radioFzdetailsvertikal";
            this.radioFzdetailsvertikal.Size = new System.Drawing.Size(223, 17);
            this.radioFzdetailsvertikal.TabIndex = 18;
            this.radioFzdetailsvertikal.Text = "Fahrzeugdetails vertikal ausrichten";
            this.radioFzdetailsvertikal.UseVisualStyleBackColor = true;
            // radioFzdetailshorizontal
            this.radioFzdetailshorizontal.AutoSize = true;
            this.radioFzdetailshorizontal.Checked = true;
            this.radioFzdetailshorizontal.Location = new System.Drawing.Point(22, 46);
            this.radioFzdetailshorizontal.Name = "radioFzdetailshorizontal";
            this.radioFzdetailshorizontal.Size = new System.Drawing.Size(236, 17);
            this.radioFzdetailshorizontal.TabIndex = 17;
            this.radioFzdetailshorizontal.TabStop = true;
            this.radioFzdetailshorizontal.Text = "Fahrzeugdetails horizontal ausrichten";
            this.radioFzdetailshorizontal.UseVisualStyleBackColor = true;
            this.radioFzdetailshorizontal.CheckedChanged += new System.EventHandler(this.radioFzdetailshorizontal_CheckedChanged);
            // activeFahrzeugdetailsCheck
            this.activeFahrzeugdetailsCheck.AutoSize = true;
            this.activeFahrzeugdetailsCheck.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.activeFahrzeugdetailsCheck.Location = new System.Drawing.Point(3, 23);
            this.activeFahrzeugdetailsCheck.Name = "activeFahrzeugdetailsCheck";
            this.activeFahrzeugdetailsCheck.Size = new System.Drawing.Size(175, 17);
            this.activeFahrzeugdetailsCheck.TabIndex = 16;
            this.activeFahrzeugdetailsCheck.Text = "Fahrzeugdetails aktivieren";
            this.activeFahrzeugdetailsCheck.UseVisualStyleBackColor = true;
            this.activeFahrzeugdetailsCheck.CheckedChanged += new System.EventHandler(this.activeFahrzeugdetailsCheck_CheckedChanged);
            // OptionenParkplatzControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioFzdetailsvertikal);
            this.Controls.Add(this.radioFzdetailshorizontal);
            this.Controls.Add(this.activeFahrzeugdetailsCheck);
            this.Controls.Add(this.LabelParkplatz);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "OptionenParkplatzControl";
            this.Size = new System.Drawing.Size(513, 385);
            this.Load += new System.EventHandler(this.OptionenParkplatzControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
