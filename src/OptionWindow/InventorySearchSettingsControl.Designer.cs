namespace Carbon.OptionWindow
{
    partial class InventorySearchSettingsControl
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
            this.HeadLine = new System.Windows.Forms.Label();
            this.VehiclePerFilterNumberTextBox = new Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus();
            this.VehiclePerFilterLabel = new System.Windows.Forms.Label();
            this.IsVehicleReloadActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // HeadLine
            // 
            this.HeadLine.BackColor = System.Drawing.Color.Silver;
            this.HeadLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeadLine.Location = new System.Drawing.Point(0, 0);
            this.HeadLine.Name = "HeadLine";
            this.HeadLine.Size = new System.Drawing.Size(513, 20);
            this.HeadLine.TabIndex = 15;
            this.HeadLine.Text = "Bestand Einstellungen\r\n";
            this.HeadLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // VehiclePerFilterNumberTextBox
            // 
            this.VehiclePerFilterNumberTextBox.Location = new System.Drawing.Point(196, 27);
            this.VehiclePerFilterNumberTextBox.Name = "VehiclePerFilterNumberTextBox";
            this.VehiclePerFilterNumberTextBox.Size = new System.Drawing.Size(100, 21);
            this.VehiclePerFilterNumberTextBox.TabIndex = 16;
            // 
            // VehiclePerFilterLabel
            // 
            this.VehiclePerFilterLabel.AutoSize = true;
            this.VehiclePerFilterLabel.Location = new System.Drawing.Point(3, 30);
            this.VehiclePerFilterLabel.Name = "VehiclePerFilterLabel";
            this.VehiclePerFilterLabel.Size = new System.Drawing.Size(187, 13);
            this.VehiclePerFilterLabel.TabIndex = 17;
            this.VehiclePerFilterLabel.Text = "Menge an Fahrzeugen pro Filter";
            // 
            // IsVehicleReloadActiveCheckBox
            // 
            this.IsVehicleReloadActiveCheckBox.AutoSize = true;
            this.IsVehicleReloadActiveCheckBox.Checked = true;
            this.IsVehicleReloadActiveCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IsVehicleReloadActiveCheckBox.Location = new System.Drawing.Point(3, 60);
            this.IsVehicleReloadActiveCheckBox.Name = "IsVehicleReloadActiveCheckBox";
            this.IsVehicleReloadActiveCheckBox.Size = new System.Drawing.Size(119, 17);
            this.IsVehicleReloadActiveCheckBox.TabIndex = 18;
            this.IsVehicleReloadActiveCheckBox.Text = "Sollen Fahrzeuge anhand der aktiven Filter beim Start nachgeladen werden?";
            this.IsVehicleReloadActiveCheckBox.UseVisualStyleBackColor = true;
            // 
            // InventorySearchSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.VehiclePerFilterLabel);
            this.Controls.Add(this.IsVehicleReloadActiveCheckBox);
            this.Controls.Add(this.VehiclePerFilterNumberTextBox);
            this.Controls.Add(this.HeadLine);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Name = "InventorySearchSettingsControl";
            this.Size = new System.Drawing.Size(513, 517);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label HeadLine;
        private Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus VehiclePerFilterNumberTextBox;
        private System.Windows.Forms.CheckBox IsVehicleReloadActiveCheckBox;
        private System.Windows.Forms.Label VehiclePerFilterLabel;
    }
}
