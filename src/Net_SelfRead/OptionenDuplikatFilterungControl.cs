/*
 * Edits the duplicate-filter settings. A host sets the nine boolean properties before the control
 * loads, the Load handler copies them into the checkboxes, and each CheckedChanged handler writes
 * its box's state back into the backing field, so afterwards the properties return the user's
 * edits. A master checkbox enables or disables the eight criterion boxes through
 * setCheckBoxEnabled. While the filter is active, validateCheckBoxes requires at least one of
 * seven criteria (all but Börse) to stay checked, and the handlers check a box again if clearing
 * it breaks that rule. Turning the filter on with no criterion set checks four defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Carbon.Net_SelfRead
{
	public class OptionenDuplikatFilterungControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Backing fields for the public properties and the only state a host reads; once the
        /// control has loaded, the CheckedChanged handlers keep each field equal to its checkbox.
        /// </summary>
        private bool _activeDuplicateFilter;
        private bool _duplicateFilter_MarkeModell;
        private bool _duplicateFilter_Kategorie;
        private bool _duplicateFilter_Preis;
        private bool _duplicateFilter_EZ;
        private bool _duplicateFilter_km;
        private bool _duplicateFilter_kw;
        private bool _duplicateFilter_PLZLand;
        /// <summary>
        /// Stored like the other criteria, but validateCheckBoxes does not count it.
        /// </summary>
        private bool _duplicateFilter_Boerse;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label LabelDuplikat;
		private System.Windows.Forms.CheckBox checkBox_ActiveDuplicateFilter;
		private System.Windows.Forms.CheckBox checkBox_MarkeModell;
		private System.Windows.Forms.CheckBox checkBox_Preis;
		private System.Windows.Forms.CheckBox checkBox_Erstzulassung;
		private System.Windows.Forms.CheckBox checkBox_Kilometer;
		private System.Windows.Forms.CheckBox checkBox_Kw;
		private System.Windows.Forms.CheckBox checkBox_LandPLZ;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBox_Boerse;
		private System.Windows.Forms.CheckBox checkBox_Kategorie;

        public bool activeDuplicateFilter
        {
            get { return _activeDuplicateFilter; }
            set { _activeDuplicateFilter = value; }
        }

        public bool duplicateFilter_MarkeModell
        {
            get { return _duplicateFilter_MarkeModell; }
            set { _duplicateFilter_MarkeModell = value; }
        }

        public bool duplicateFilter_Kategorie
        {
            get { return _duplicateFilter_Kategorie; }
            set { _duplicateFilter_Kategorie = value; }
        }

        public bool duplicateFilter_Preis
        {
            get { return _duplicateFilter_Preis; }
            set { _duplicateFilter_Preis = value; }
        }

        public bool duplicateFilter_EZ
        {
            get { return _duplicateFilter_EZ; }
            set { _duplicateFilter_EZ = value; }
        }

        public bool duplicateFilter_km
        {
            get { return _duplicateFilter_km; }
            set { _duplicateFilter_km = value; }
        }

        public bool duplicateFilter_kw
        {
            get { return _duplicateFilter_kw; }
            set { _duplicateFilter_kw = value; }
        }

        public bool duplicateFilter_PLZLand
        {
            get { return _duplicateFilter_PLZLand; }
            set { _duplicateFilter_PLZLand = value; }
        }

        public bool duplicateFilter_Boerse
        {
            get { return _duplicateFilter_Boerse; }
            set { _duplicateFilter_Boerse = value; }
        }

		public OptionenDuplikatFilterungControl()
		{
			InitializeComponent();
			// Must follow InitializeComponent because the label exists only after it; the theme
			// colours replace the Silver background set in the designer code.
			LabelDuplikat.BackColor = Configs.AppsColorTheme.LabelBackgroundColor;
			LabelDuplikat.ForeColor = Configs.AppsColorTheme.LabelTextColor;
		}

        /// <summary>
        /// Pushes the host-supplied property values into the UI; the properties must be set before
        /// the control first loads to take effect.
        /// </summary>
        private void OptionenDuplikatFilterungControl_Load(object sender, System.EventArgs e)
        {
            // Assigning Checked raises CheckedChanged only when the value differs from the
            // designer default of unchecked, so only true values reach the handlers here, and
            // those handlers validate against the activeDuplicateFilter value the host already
            // set.
            checkBox_Boerse.Checked= duplicateFilter_Boerse;
            checkBox_Erstzulassung.Checked= duplicateFilter_EZ;
            checkBox_Kategorie.Checked= duplicateFilter_Kategorie;
            checkBox_Kilometer.Checked= duplicateFilter_km;
            checkBox_Kw.Checked = duplicateFilter_kw;
            checkBox_LandPLZ.Checked= duplicateFilter_PLZLand;
            checkBox_MarkeModell.Checked= duplicateFilter_MarkeModell;
            checkBox_Preis.Checked= duplicateFilter_Preis;
            // Set last so the criteria are in place when its handler runs setCheckBoxEnabled;
            // example: active true with all criteria false changes this box, the handler enables
            // the criteria and checks Marke/Modell, Preis, Erstzulassung and Kilometer, whose
            // handlers set those four properties to true.
            checkBox_ActiveDuplicateFilter.Checked = activeDuplicateFilter;

            // Needed for the inactive case: when activeDuplicateFilter is false the master box
            // does not change, no event fires, and without this call the eight criterion boxes
            // would stay enabled.
            setCheckBoxEnabled();
      
        }
        /// <summary>
        /// Reads the master checkbox rather than the field, so it follows the current UI state
        /// whichever path calls it.
        /// </summary>
        private void setCheckBoxEnabled()
        {
            if(checkBox_ActiveDuplicateFilter.Checked==true)
            {
                checkBox_Boerse.Enabled = true;
                checkBox_Erstzulassung.Enabled = true;
                checkBox_Kategorie.Enabled = true;
                checkBox_Kilometer.Enabled = true;
                checkBox_Kw.Enabled = true;
                checkBox_LandPLZ.Enabled = true;
                checkBox_MarkeModell.Enabled = true;
                checkBox_Preis.Enabled = true;
                // Each assignment below raises that box's handler, which stores true in its field;
                // after the first one the rule already holds, so the later handlers pass
                // validation.
                if(!validateCheckBoxes())
                {
                    checkBox_MarkeModell.Checked = true;
                    checkBox_Preis.Checked = true;
                    checkBox_Erstzulassung.Checked = true;
                    checkBox_Kilometer.Checked = true;
                }
            }
            else
            {
                // Disabling keeps the Checked values and the stored properties, so switching the
                // filter back on restores the earlier selection.
                checkBox_Boerse.Enabled = false;
                checkBox_Erstzulassung.Enabled = false;
                checkBox_Kategorie.Enabled = false;
                checkBox_Kilometer.Enabled = false;
                checkBox_Kw.Enabled = false;
                checkBox_LandPLZ.Enabled = false;
                checkBox_MarkeModell.Enabled = false;
                checkBox_Preis.Enabled = false;
            }
        }
        /// <summary>
        /// Returns false only when all seven criteria other than Börse are unchecked; a checked
        /// Börse box alone never satisfies the rule.
        /// </summary>
        private bool validateCheckBoxes()
        {
            bool res = true;
            if(checkBox_MarkeModell.Checked==false && 
               checkBox_Kategorie.Checked==false && 
               checkBox_Preis.Checked==false && 
               checkBox_Erstzulassung.Checked==false && 
               checkBox_Kilometer.Checked==false && 
               checkBox_Kw.Checked==false && 
               checkBox_LandPLZ.Checked==false)
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Stores the master state before setCheckBoxEnabled runs, because the criterion handlers
        /// test the field, not the master box.
        /// </summary>
        private void checkBox_ActiveDuplicateFilter_CheckedChanged(object sender, System.EventArgs e)
        {
            _activeDuplicateFilter = checkBox_ActiveDuplicateFilter.Checked;
            setCheckBoxEnabled();
        }

        /// <summary>
        /// Each criterion handler follows this pattern: store the new state, then, if the filter is
        /// active and the box was the last checked criterion, check it again. That re-check raises
        /// the handler a second time, which stores true and passes validation, so the recursion
        /// ends after one round.
        /// </summary>
        private void checkBox_MarkeModell_CheckedChanged(object sender, System.EventArgs e)
        {
            _duplicateFilter_MarkeModell = checkBox_MarkeModell.Checked;
            // Tests the field rather than the master box; during Load the field already holds the
            // host's value before the master box is assigned.
            if(_activeDuplicateFilter==true)
            {
                if(!validateCheckBoxes())
                {
                    checkBox_MarkeModell.Checked = true;    
                }
            }
            
        }

        private void checkBox_Kategorie_CheckedChanged(object sender, System.EventArgs e)
        {
            _duplicateFilter_Kategorie = checkBox_Kategorie.Checked;
            if (_activeDuplicateFilter == true)
            {
                if (!validateCheckBoxes())
                {
                    checkBox_Kategorie.Checked = true;
                }
            }
        }

        private void checkBox_Preis_CheckedChanged(object sender, System.EventArgs e)
        {
            _duplicateFilter_Preis = checkBox_Preis.Checked;
            if (_activeDuplicateFilter == true)
            {
                if (!validateCheckBoxes())
                {
                    checkBox_Preis.Checked = true;
                }
            }
        }

        private void checkBox_Erstzulassung_CheckedChanged(object sender, System.EventArgs e)
        {
            _duplicateFilter_EZ = checkBox_Erstzulassung.Checked;
            if (_activeDuplicateFilter == true)
            {
                if (!validateCheckBoxes())
                {
                    checkBox_Erstzulassung.Checked = true;
                }
            }
        }

        private void checkBox_Kilometer_CheckedChanged(object sender, System.EventArgs e)
        {
            _duplicateFilter_km = checkBox_Kilometer.Checked;
            if (_activeDuplicateFilter == true)
            {
                if (!validateCheckBoxes())
                {
                    checkBox_Kilometer.Checked = true;
                }
            }
        }

        private void checkBox_Kw_CheckedChanged(object sender, System.EventArgs e)
        {
            _duplicateFilter_kw = checkBox_Kw.Checked;
            if (_activeDuplicateFilter == true)
            {
                if (!validateCheckBoxes())
                {
                    checkBox_Kw.Checked = true;
                }
            }
        }

        private void checkBox_LandPLZ_CheckedChanged(object sender, System.EventArgs e)
        {
            _duplicateFilter_PLZLand = checkBox_LandPLZ.Checked;
            if (_activeDuplicateFilter == true)
            {
                if (!validateCheckBoxes())
                {
                    checkBox_LandPLZ.Checked = true;
                }
            }
        }

        private void checkBox_Boerse_CheckedChanged(object sender, System.EventArgs e)
        {
            _duplicateFilter_Boerse = checkBox_Boerse.Checked;
            if (_activeDuplicateFilter == true)
            {
                if (!validateCheckBoxes())
                {
                    checkBox_Boerse.Checked = true;
                }
            }
        }


		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer component container only on explicit disposal; the child
			// controls are disposed by the base UserControl call below.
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
			this.LabelDuplikat = new System.Windows.Forms.Label();
			this.checkBox_ActiveDuplicateFilter = new System.Windows.Forms.CheckBox();
			this.checkBox_MarkeModell = new System.Windows.Forms.CheckBox();
			this.checkBox_Preis = new System.Windows.Forms.CheckBox();
			this.checkBox_Erstzulassung = new System.Windows.Forms.CheckBox();
			this.checkBox_Kilometer = new System.Windows.Forms.CheckBox();
			this.checkBox_Kw = new System.Windows.Forms.CheckBox();
			this.checkBox_LandPLZ = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBox_Boerse = new System.Windows.Forms.CheckBox();
			this.checkBox_Kategorie = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// LabelDuplikat
			// 
			this.LabelDuplikat.BackColor = System.Drawing.Color.Silver;
			this.LabelDuplikat.Dock = System.Windows.Forms.DockStyle.Top;
			this.LabelDuplikat.Location = new System.Drawing.Point(0, 0);
			this.LabelDuplikat.Name = "LabelDuplikat";
			this.LabelDuplikat.Size = new System.Drawing.Size(513, 20);
			this.LabelDuplikat.TabIndex = 3;
			this.LabelDuplikat.Text = "Duplikat Filterung";
			this.LabelDuplikat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBox_ActiveDuplicateFilter
			// 
			this.checkBox_ActiveDuplicateFilter.AutoSize = true;
			this.checkBox_ActiveDuplicateFilter.Location = new System.Drawing.Point(3, 23);
			this.checkBox_ActiveDuplicateFilter.Name = "checkBox_ActiveDuplicateFilter";
			this.checkBox_ActiveDuplicateFilter.Size = new System.Drawing.Size(187, 17);
			this.checkBox_ActiveDuplicateFilter.TabIndex = 4;
			this.checkBox_ActiveDuplicateFilter.Text = "Duplikat Filterung aktivieren";
			this.checkBox_ActiveDuplicateFilter.UseVisualStyleBackColor = true;
			this.checkBox_ActiveDuplicateFilter.CheckedChanged += new System.EventHandler(this.checkBox_ActiveDuplicateFilter_CheckedChanged);
			// 
			// checkBox_MarkeModell
			// 
			this.checkBox_MarkeModell.AutoSize = true;
			this.checkBox_MarkeModell.Location = new System.Drawing.Point(6, 82);
			this.checkBox_MarkeModell.Name = "checkBox_MarkeModell";
			this.checkBox_MarkeModell.Size = new System.Drawing.Size(102, 17);
			this.checkBox_MarkeModell.TabIndex = 5;
			this.checkBox_MarkeModell.Text = "Marke/Modell";
			this.checkBox_MarkeModell.UseVisualStyleBackColor = true;
			this.checkBox_MarkeModell.CheckedChanged += new System.EventHandler(this.checkBox_MarkeModell_CheckedChanged);
			// 
			// checkBox_Preis
			// 
			this.checkBox_Preis.AutoSize = true;
			this.checkBox_Preis.Location = new System.Drawing.Point(6, 128);
			this.checkBox_Preis.Name = "checkBox_Preis";
			this.checkBox_Preis.Size = new System.Drawing.Size(54, 17);
			this.checkBox_Preis.TabIndex = 6;
			this.checkBox_Preis.Text = "Preis";
			this.checkBox_Preis.UseVisualStyleBackColor = true;
			this.checkBox_Preis.CheckedChanged += new System.EventHandler(this.checkBox_Preis_CheckedChanged);
			// 
			// checkBox_Erstzulassung
			// 
			this.checkBox_Erstzulassung.AutoSize = true;
			this.checkBox_Erstzulassung.Location = new System.Drawing.Point(6, 151);
			this.checkBox_Erstzulassung.Name = "checkBox_Erstzulassung";
			this.checkBox_Erstzulassung.Size = new System.Drawing.Size(154, 17);
			this.checkBox_Erstzulassung.TabIndex = 7;
			this.checkBox_Erstzulassung.Text = "Erstzulassung/Baujahr";
			this.checkBox_Erstzulassung.UseVisualStyleBackColor = true;
			this.checkBox_Erstzulassung.CheckedChanged += new System.EventHandler(this.checkBox_Erstzulassung_CheckedChanged);
			// 
			// checkBox_Kilometer
			// 
			this.checkBox_Kilometer.AutoSize = true;
			this.checkBox_Kilometer.Location = new System.Drawing.Point(6, 174);
			this.checkBox_Kilometer.Name = "checkBox_Kilometer";
			this.checkBox_Kilometer.Size = new System.Drawing.Size(112, 17);
			this.checkBox_Kilometer.TabIndex = 8;
			this.checkBox_Kilometer.Text = "Kilometerstand";
			this.checkBox_Kilometer.UseVisualStyleBackColor = true;
			this.checkBox_Kilometer.CheckedChanged += new System.EventHandler(this.checkBox_Kilometer_CheckedChanged);
			// 
			// checkBox_Kw
			// 
			this.checkBox_Kw.AutoSize = true;
			this.checkBox_Kw.Location = new System.Drawing.Point(6, 197);
			this.checkBox_Kw.Name = "checkBox_Kw";
			this.checkBox_Kw.Size = new System.Drawing.Size(44, 17);
			this.checkBox_Kw.TabIndex = 9;
			this.checkBox_Kw.Text = "kW";
			this.checkBox_Kw.UseVisualStyleBackColor = true;
			this.checkBox_Kw.CheckedChanged += new System.EventHandler(this.checkBox_Kw_CheckedChanged);
			// 
			// checkBox_LandPLZ
			// 
			this.checkBox_LandPLZ.AutoSize = true;
			this.checkBox_LandPLZ.Location = new System.Drawing.Point(6, 220);
			this.checkBox_LandPLZ.Name = "checkBox_LandPLZ";
			this.checkBox_LandPLZ.Size = new System.Drawing.Size(103, 17);
			this.checkBox_LandPLZ.TabIndex = 10;
			this.checkBox_LandPLZ.Text = "PLZ und Land";
			this.checkBox_LandPLZ.UseVisualStyleBackColor = true;
			this.checkBox_LandPLZ.CheckedChanged += new System.EventHandler(this.checkBox_LandPLZ_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 66);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(181, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Daten für Duplikatsermittlung:";
			// 
			// checkBox_Boerse
			// 
			this.checkBox_Boerse.AutoSize = true;
			this.checkBox_Boerse.Location = new System.Drawing.Point(6, 243);
			this.checkBox_Boerse.Name = "checkBox_Boerse";
			this.checkBox_Boerse.Size = new System.Drawing.Size(59, 17);
			this.checkBox_Boerse.TabIndex = 12;
			this.checkBox_Boerse.Text = "Börse";
			this.checkBox_Boerse.UseVisualStyleBackColor = true;
			this.checkBox_Boerse.CheckedChanged += new System.EventHandler(this.checkBox_Boerse_CheckedChanged);
			// 
			// checkBox_Kategorie
			// 
			this.checkBox_Kategorie.AutoSize = true;
			this.checkBox_Kategorie.Location = new System.Drawing.Point(6, 105);
			this.checkBox_Kategorie.Name = "checkBox_Kategorie";
			this.checkBox_Kategorie.Size = new System.Drawing.Size(81, 17);
			this.checkBox_Kategorie.TabIndex = 13;
			this.checkBox_Kategorie.Text = "Kategorie";
			this.checkBox_Kategorie.UseVisualStyleBackColor = true;
			this.checkBox_Kategorie.CheckedChanged += new System.EventHandler(this.checkBox_Kategorie_CheckedChanged);
			// 
			// OptionenDuplikatFilterungControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBox_Kategorie);
			this.Controls.Add(this.checkBox_Boerse);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.checkBox_LandPLZ);
			this.Controls.Add(this.checkBox_Kw);
			this.Controls.Add(this.checkBox_Kilometer);
			this.Controls.Add(this.checkBox_Erstzulassung);
			this.Controls.Add(this.checkBox_Preis);
			this.Controls.Add(this.checkBox_MarkeModell);
			this.Controls.Add(this.checkBox_ActiveDuplicateFilter);
			this.Controls.Add(this.LabelDuplikat);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "OptionenDuplikatFilterungControl";
			this.Size = new System.Drawing.Size(513, 438);
			this.Load += new System.EventHandler(this.OptionenDuplikatFilterungControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
