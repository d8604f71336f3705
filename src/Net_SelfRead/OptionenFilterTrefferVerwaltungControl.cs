/*
 * Edits the filter-hit management options. The host sets four boolean properties, Load copies them
 * into two checkboxes and into the vehicle-details checkbox and radio pair, and the change
 * handlers write the UI state back into the backing fields. enable_controls derives all Enabled
 * states from those fields: the subordinate controls are usable only while management is active,
 * and the orientation radios only when vehicle details are also active. The panel holding the
 * vehicle-details controls is hidden by the constructor, yet its controls are still loaded and
 * kept in sync.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Carbon.Net_SelfRead
{
	public class OptionenFilterTrefferVerwaltungControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label LabelFTV;
		private System.Windows.Forms.CheckBox checkBox_FTV_aktivieren;
		private System.Windows.Forms.CheckBox checkBox_FilterDetailsAktivieren;
		private System.Windows.Forms.RadioButton radioFzdetailsvertikal;
		private System.Windows.Forms.RadioButton radioFzdetailshorizontal;
        private CheckBox activeFahrzeugdetailsCheck;
        private Panel vehicleDetailsPanel;
        private bool _isActiveFilterTrefferVerwaltung;
        private bool _isActiveFilterDetails;
        private bool _activeFahrzeugdetailsFTV;
        private bool _splitorientationFTVFz_Fzdetails_ishorizontal;

		public OptionenFilterTrefferVerwaltungControl()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates the panel being hidden.
			SetVisibilities();
			LabelFTV.BackColor = Configs.AppsColorTheme.LabelBackgroundColor;
			LabelFTV.ForeColor = Configs.AppsColorTheme.LabelTextColor;
		}
        public bool isActiveFilterTrefferVerwaltung
        {
            get { return _isActiveFilterTrefferVerwaltung; }
            set { _isActiveFilterTrefferVerwaltung = value; }
        }

        public bool isActiveFilterDetails
        {
            get { return _isActiveFilterDetails; }
            set { _isActiveFilterDetails = value; }
        }

        public bool activeFahrzeugdetailsFTV
        {
            get { return _activeFahrzeugdetailsFTV; }
            set { _activeFahrzeugdetailsFTV = value; }
        }

        public bool splitorientationFTVFz_Fzdetails_ishorizontal
        {
            get { return _splitorientationFTVFz_Fzdetails_ishorizontal; }
            set { _splitorientationFTVFz_Fzdetails_ishorizontal = value; }
        }

        /// <summary>
        /// Assigning Checked fires the handlers only when a value differs from the designer
        /// defaults (checkboxes clear, horizontal radio set); the handlers then store the same
        /// value again.
        /// </summary>
        private void OptionenFilterTrefferVerwaltungControl_Load(object sender, System.EventArgs e)
        {
            checkBox_FTV_aktivieren.Checked = _isActiveFilterTrefferVerwaltung;
            checkBox_FilterDetailsAktivieren.Checked = _isActiveFilterDetails;
            activeFahrzeugdetailsCheck.Checked = _activeFahrzeugdetailsFTV;
            if (_splitorientationFTVFz_Fzdetails_ishorizontal)
            {
                radioFzdetailshorizontal.Checked = true;
            }
            else
            {
                // Checking the vertical radio clears the horizontal one in the same panel, and
                // that radio's handler stores false; the vertical radio has no handler of its own.
                radioFzdetailsvertikal.Checked = true;
            }
            // Called explicitly because with management inactive no checkbox changes and no
            // handler would disable the subordinate controls.
            enable_controls();
           
        }
        /// <summary>
        /// Works from the fields, not the checkboxes, so every caller stores the new value first.
        /// Example: management on and vehicle details off enables both checkboxes but leaves the
        /// two radios disabled.
        /// </summary>
        private void enable_controls()
        {
            if (_isActiveFilterTrefferVerwaltung == true)
            {
                checkBox_FilterDetailsAktivieren.Enabled = true;
                activeFahrzeugdetailsCheck.Enabled = true;
                if (_activeFahrzeugdetailsFTV == true)
                {
                    radioFzdetailshorizontal.Enabled = true;
                    radioFzdetailsvertikal.Enabled = true;
                }
                else
                {
                    radioFzdetailshorizontal.Enabled = false;
                    radioFzdetailsvertikal.Enabled = false;
                }
            }
            else
            {
                // Disabling keeps the Checked values, so the stored settings survive turning
                // management off.
                checkBox_FilterDetailsAktivieren.Enabled = false;
                activeFahrzeugdetailsCheck.Enabled = false;
                radioFzdetailshorizontal.Enabled = false;
                radioFzdetailsvertikal.Enabled = false;

            }
        }

        private void checkBox_FTV_aktivieren_CheckedChanged(object sender, System.EventArgs e)
        {
            _isActiveFilterTrefferVerwaltung = checkBox_FTV_aktivieren.Checked;
            enable_controls();
        }

        /// <summary>
        /// No other control depends on this option, so enable_controls is not called.
        /// </summary>
        private void checkBox_FilterDetailsAktivieren_CheckedChanged(object sender, System.EventArgs e)
        {
            _isActiveFilterDetails = checkBox_FilterDetailsAktivieren.Checked;
        }

        private void activeFahrzeugdetailsCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            _activeFahrzeugdetailsFTV = activeFahrzeugdetailsCheck.Checked;
            enable_controls();
        }

        /// <summary>
        /// Covers both directions of the radio pair: it fires when this radio is checked and also
        /// when checking the vertical radio clears it.
        /// </summary>
        private void radioFzdetailshorizontal_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioFzdetailshorizontal.Checked == true)
            {
                _splitorientationFTVFz_Fzdetails_ishorizontal = true;
            }
            else
            {
                _splitorientationFTVFz_Fzdetails_ishorizontal = false;
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.LabelFTV = new System.Windows.Forms.Label();
            this.checkBox_FTV_aktivieren = new System.Windows.Forms.CheckBox();
            this.checkBox_FilterDetailsAktivieren = new System.Windows.Forms.CheckBox();
            this.radioFzdetailsvertikal = new System.Windows.Forms.RadioButton();
            this.radioFzdetailshorizontal = new System.Windows.Forms.RadioButton();
            this.activeFahrzeugdetailsCheck = new System.Windows.Forms.CheckBox();
            this.vehicleDetailsPanel = new System.Windows.Forms.Panel();
            this.vehicleDetailsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelFTV
            // 
            this.LabelFTV.BackColor = System.Drawing.Color.Silver;
            this.LabelFTV.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelFTV.Location = new System.Drawing.Point(0, 0);
            this.LabelFTV.Name = "LabelFTV";
            this.LabelFTV.Size = new System.Drawing.Size(513, 20);
            this.LabelFTV.TabIndex = 14;
            this.LabelFTV.Text = "Filter-Treffer Verwaltung Optionen";
            this.LabelFTV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_FTV_aktivieren
            // 
            this.checkBox_FTV_aktivieren.AutoSize = true;
            this.checkBox_FTV_aktivieren.Location = new System.Drawing.Point(3, 23);
            this.checkBox_FTV_aktivieren.Name = "checkBox_FTV_aktivieren";
            this.checkBox_FTV_aktivieren.Size = new System.Drawing.Size(227, 17);
            this.checkBox_FTV_aktivieren.TabIndex = 15;
            this.checkBox_FTV_aktivieren.Text = "Filter-Treffer Verwaltung aktivieren";
            this.checkBox_FTV_aktivieren.UseVisualStyleBackColor = true;
            this.checkBox_FTV_aktivieren.CheckedChanged += new System.EventHandler(this.checkBox_FTV_aktivieren_CheckedChanged);
            // 
            // checkBox_FilterDetailsAktivieren
            // 
            this.checkBox_FilterDetailsAktivieren.AutoSize = true;
            this.checkBox_FilterDetailsAktivieren.Location = new System.Drawing.Point(22, 46);
            this.checkBox_FilterDetailsAktivieren.Name = "checkBox_FilterDetailsAktivieren";
            this.checkBox_FilterDetailsAktivieren.Size = new System.Drawing.Size(152, 17);
            this.checkBox_FilterDetailsAktivieren.TabIndex = 16;
            this.checkBox_FilterDetailsAktivieren.Text = "Filterdetails aktivieren";
            this.checkBox_FilterDetailsAktivieren.UseVisualStyleBackColor = true;
            this.checkBox_FilterDetailsAktivieren.CheckedChanged += new System.EventHandler(this.checkBox_FilterDetailsAktivieren_CheckedChanged);
            // 
            // radioFzdetailsvertikal
            // 
            this.radioFzdetailsvertikal.AutoSize = true;
            this.radioFzdetailsvertikal.Location = new System.Drawing.Point(19, 49);
            this.radioFzdetailsvertikal.Name = "radioFzdetailsvertikal";
            this.radioFzdetailsvertikal.Size = new System.Drawing.Size(224, 17);
            this.radioFzdetailsvertikal.TabIndex = 22;
            this.radioFzdetailsvertikal.Text = "Fahrzeugdetails vertikal ausrichten";
            this.radioFzdetailsvertikal.UseVisualStyleBackColor = true;
            // 
            // radioFzdetailshorizontal
            // 
            this.radioFzdetailshorizontal.AutoSize = true;
            this.radioFzdetailshorizontal.Checked = true;
            this.radioFzdetailshorizontal.Location = new System.Drawing.Point(19, 26);
            this.radioFzdetailshorizontal.Name = "radioFzdetailshorizontal";
            this.radioFzdetailshorizontal.Size = new System.Drawing.Size(237, 17);
            this.radioFzdetailshorizontal.TabIndex = 21;
            this.radioFzdetailshorizontal.TabStop = true;
            this.radioFzdetailshorizontal.Text = "Fahrzeugdetails horizontal ausrichten";
            this.radioFzdetailshorizontal.UseVisualStyleBackColor = true;
            this.radioFzdetailshorizontal.CheckedChanged += new System.EventHandler(this.radioFzdetailshorizontal_CheckedChanged);
            // 
            // activeFahrzeugdetailsCheck
            // 
            this.activeFahrzeugdetailsCheck.AutoSize = true;
            this.activeFahrzeugdetailsCheck.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.activeFahrzeugdetailsCheck.Location = new System.Drawing.Point(3, 3);
            this.activeFahrzeugdetailsCheck.Name = "activeFahrzeugdetailsCheck";
            this.activeFahrzeugdetailsCheck.Size = new System.Drawing.Size(176, 17);
            this.activeFahrzeugdetailsCheck.TabIndex = 20;
            this.activeFahrzeugdetailsCheck.Text = "Fahrzeugdetails aktivieren";
            this.activeFahrzeugdetailsCheck.UseVisualStyleBackColor = true;
            this.activeFahrzeugdetailsCheck.CheckedChanged += new System.EventHandler(this.activeFahrzeugdetailsCheck_CheckedChanged);
            // 
            // vehicleDetailsPanel
            // 
            this.vehicleDetailsPanel.Controls.Add(this.activeFahrzeugdetailsCheck);
            this.vehicleDetailsPanel.Controls.Add(this.radioFzdetailsvertikal);
            this.vehicleDetailsPanel.Controls.Add(this.radioFzdetailshorizontal);
            this.vehicleDetailsPanel.Location = new System.Drawing.Point(19, 66);
            this.vehicleDetailsPanel.Name = "vehicleDetailsPanel";
            this.vehicleDetailsPanel.Size = new System.Drawing.Size(276, 79);
            this.vehicleDetailsPanel.TabIndex = 23;
            // 
            // OptionenFilterTrefferVerwaltungControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vehicleDetailsPanel);
            this.Controls.Add(this.checkBox_FilterDetailsAktivieren);
            this.Controls.Add(this.checkBox_FTV_aktivieren);
            this.Controls.Add(this.LabelFTV);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "OptionenFilterTrefferVerwaltungControl";
            this.Size = new System.Drawing.Size(513, 385);
            this.Load += new System.EventHandler(this.OptionenFilterTrefferVerwaltungControl_Load);
            this.vehicleDetailsPanel.ResumeLayout(false);
            this.vehicleDetailsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Hides the vehicle-details panel along with its checkbox and radios; Load and
		/// enable_controls still set their values and Enabled states.
		/// </summary>
		private void SetVisibilities()
		{
			vehicleDetailsPanel.Visible = false;
		}
	}
}
