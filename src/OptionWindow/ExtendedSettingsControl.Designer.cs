namespace Carbon.OptionWindow
{
    partial class ExtendedSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.headlineLabel = new System.Windows.Forms.Label();
            this.useMobileServerCheckBox = new System.Windows.Forms.CheckBox();
            this.useEbayKleinanzeigenServerCheckBox = new System.Windows.Forms.CheckBox();
            this.useEbayKleinanzeigenAlternateCheckBox = new System.Windows.Forms.CheckBox();
            this.ebayLabel = new System.Windows.Forms.Label();
            this.useMobileAlternateCheckBox = new System.Windows.Forms.CheckBox();
            this.mobilelabel = new System.Windows.Forms.Label();
            this.showVehicleCounterCheckBox = new System.Windows.Forms.CheckBox();
            this.CB_PriroritizeBackupMobileHost = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // headlineLabel
            // 
            this.headlineLabel.BackColor = System.Drawing.Color.Silver;
            this.headlineLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headlineLabel.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.headlineLabel.Location = new System.Drawing.Point(0, 0);
            this.headlineLabel.Name = "headlineLabel";
            this.headlineLabel.Size = new System.Drawing.Size(513, 20);
            this.headlineLabel.TabIndex = 15;
            this.headlineLabel.Text = "Erweiterte Einstellungen";
            this.headlineLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // useMobileServerCheckBox
            // 
            this.useMobileServerCheckBox.AutoSize = true;
            this.useMobileServerCheckBox.Location = new System.Drawing.Point(3, 27);
            this.useMobileServerCheckBox.Name = "useMobileServerCheckBox";
            this.useMobileServerCheckBox.Size = new System.Drawing.Size(155, 17);
            this.useMobileServerCheckBox.TabIndex = 0;
            this.useMobileServerCheckBox.Text = "mobile.de über Server";
            this.useMobileServerCheckBox.UseVisualStyleBackColor = true;
            this.useMobileServerCheckBox.CheckedChanged += new System.EventHandler(this.OnUseMobileServerCheckedChanged);
            // 
            // useEbayKleinanzeigenServerCheckBox
            // 
            this.useEbayKleinanzeigenServerCheckBox.AutoSize = true;
            this.useEbayKleinanzeigenServerCheckBox.Location = new System.Drawing.Point(3, 101);
            this.useEbayKleinanzeigenServerCheckBox.Name = "useEbayKleinanzeigenServerCheckBox";
            this.useEbayKleinanzeigenServerCheckBox.Size = new System.Drawing.Size(178, 17);
            this.useEbayKleinanzeigenServerCheckBox.TabIndex = 3;
            this.useEbayKleinanzeigenServerCheckBox.Text = "Kleinanzeigen über Server";
            this.useEbayKleinanzeigenServerCheckBox.UseVisualStyleBackColor = true;
            this.useEbayKleinanzeigenServerCheckBox.CheckedChanged += new System.EventHandler(this.OnUseEbayKleinanzeigenServerChanged);
            // 
            // useEbayKleinanzeigenAlternateCheckBox
            // 
            this.useEbayKleinanzeigenAlternateCheckBox.AutoSize = true;
            this.useEbayKleinanzeigenAlternateCheckBox.Location = new System.Drawing.Point(3, 124);
            this.useEbayKleinanzeigenAlternateCheckBox.Name = "useEbayKleinanzeigenAlternateCheckBox";
            this.useEbayKleinanzeigenAlternateCheckBox.Size = new System.Drawing.Size(142, 17);
            this.useEbayKleinanzeigenAlternateCheckBox.TabIndex = 4;
            this.useEbayKleinanzeigenAlternateCheckBox.Text = "Kleinanzeigen direkt";
            this.useEbayKleinanzeigenAlternateCheckBox.UseVisualStyleBackColor = true;
            this.useEbayKleinanzeigenAlternateCheckBox.CheckedChanged += new System.EventHandler(this.OnUseEbayKleinanzeigenAlternateChanged);
            // 
            // ebayLabel
            // 
            this.ebayLabel.AutoSize = true;
            this.ebayLabel.Location = new System.Drawing.Point(0, 144);
            this.ebayLabel.Name = "ebayLabel";
            this.ebayLabel.Size = new System.Drawing.Size(163, 13);
            this.ebayLabel.TabIndex = 5;
            this.ebayLabel.Text = "(Mehrfachauswahl möglich)";
            // 
            // useMobileAlternateCheckBox
            // 
            this.useMobileAlternateCheckBox.AutoSize = true;
            this.useMobileAlternateCheckBox.Location = new System.Drawing.Point(3, 50);
            this.useMobileAlternateCheckBox.Name = "useMobileAlternateCheckBox";
            this.useMobileAlternateCheckBox.Size = new System.Drawing.Size(119, 17);
            this.useMobileAlternateCheckBox.TabIndex = 1;
            this.useMobileAlternateCheckBox.Text = "mobile.de direkt";
            this.useMobileAlternateCheckBox.UseVisualStyleBackColor = true;
            this.useMobileAlternateCheckBox.CheckedChanged += new System.EventHandler(this.OnUseMobileAlternateCheckedChanged);
            // 
            // mobilelabel
            // 
            this.mobilelabel.AutoSize = true;
            this.mobilelabel.Location = new System.Drawing.Point(3, 70);
            this.mobilelabel.Name = "mobilelabel";
            this.mobilelabel.Size = new System.Drawing.Size(163, 13);
            this.mobilelabel.TabIndex = 2;
            this.mobilelabel.Text = "(Mehrfachauswahl möglich)";
            // 
            // showVehicleCounterCheckBox
            // 
            this.showVehicleCounterCheckBox.AutoSize = true;
            this.showVehicleCounterCheckBox.Location = new System.Drawing.Point(3, 167);
            this.showVehicleCounterCheckBox.Name = "showVehicleCounterCheckBox";
            this.showVehicleCounterCheckBox.Size = new System.Drawing.Size(169, 17);
            this.showVehicleCounterCheckBox.TabIndex = 6;
            this.showVehicleCounterCheckBox.Text = "Fahrzeuganzahl anzeigen";
            this.showVehicleCounterCheckBox.UseVisualStyleBackColor = true;
            this.showVehicleCounterCheckBox.CheckedChanged += new System.EventHandler(this.OnShowVehicleCounterCheckBoxCheckedChanged);
            // 
            // CB_PriroritizeBackupMobileHost
            // 
            this.CB_PriroritizeBackupMobileHost.AutoSize = true;
            this.CB_PriroritizeBackupMobileHost.Location = new System.Drawing.Point(207, 27);
            this.CB_PriroritizeBackupMobileHost.Name = "CB_PriroritizeBackupMobileHost";
            this.CB_PriroritizeBackupMobileHost.Size = new System.Drawing.Size(167, 17);
            this.CB_PriroritizeBackupMobileHost.TabIndex = 16;
            this.CB_PriroritizeBackupMobileHost.Text = "Prioriziere Backup Route (Nur 'über Server')";
            this.CB_PriroritizeBackupMobileHost.UseVisualStyleBackColor = true;
            this.CB_PriroritizeBackupMobileHost.CheckedChanged += new System.EventHandler(this.OnPrioritizeBackupMobileHostCheckedChanged);
            // 
            // ExtendedSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CB_PriroritizeBackupMobileHost);
            this.Controls.Add(this.showVehicleCounterCheckBox);
            this.Controls.Add(this.mobilelabel);
            this.Controls.Add(this.useMobileAlternateCheckBox);
            this.Controls.Add(this.ebayLabel);
            this.Controls.Add(this.useEbayKleinanzeigenAlternateCheckBox);
            this.Controls.Add(this.useEbayKleinanzeigenServerCheckBox);
            this.Controls.Add(this.useMobileServerCheckBox);
            this.Controls.Add(this.headlineLabel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Name = "ExtendedSettingsControl";
            this.Size = new System.Drawing.Size(513, 343);
            this.Load += new System.EventHandler(this.OnExtendedSettingsControlLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label headlineLabel;
        private System.Windows.Forms.CheckBox useMobileServerCheckBox;
        private System.Windows.Forms.CheckBox useEbayKleinanzeigenServerCheckBox;
        private System.Windows.Forms.CheckBox useEbayKleinanzeigenAlternateCheckBox;
        private System.Windows.Forms.Label ebayLabel;
        private System.Windows.Forms.CheckBox useMobileAlternateCheckBox;
        private System.Windows.Forms.Label mobilelabel;
        private System.Windows.Forms.CheckBox showVehicleCounterCheckBox;
        private System.Windows.Forms.CheckBox CB_PriroritizeBackupMobileHost;
    }
}
