namespace Carbon.Net_SelfRead
{
    partial class OptionenBoersenControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox runAutoscoutCheckbox;
        private System.Windows.Forms.CheckBox runMobileCheckbox;
        private System.Windows.Forms.Label LabelBoersen;
        private System.Windows.Forms.CheckBox NurFzNeuCheck;
        private System.Windows.Forms.CheckBox NurFzDeutschlandCheck;
        private System.Windows.Forms.CheckBox IgnoreWhenMissingPhoneNumberCheck;
        private System.Windows.Forms.CheckBox runKlebayCheckbox;
        private System.Windows.Forms.CheckBox allVehiclesAreNewAdvertisedKlebayCheckBox;
        private System.Windows.Forms.CheckBox IsFilterForBCAActiveCheckBox;

        private void InitializeComponent()
        {
            this.runAutoscoutCheckbox = new System.Windows.Forms.CheckBox();
            this.runMobileCheckbox = new System.Windows.Forms.CheckBox();
            this.LabelBoersen = new System.Windows.Forms.Label();
            this.NurFzNeuCheck = new System.Windows.Forms.CheckBox();
            this.NurFzDeutschlandCheck = new System.Windows.Forms.CheckBox();
            this.IgnoreWhenMissingPhoneNumberCheck = new System.Windows.Forms.CheckBox();
            this.runKlebayCheckbox = new System.Windows.Forms.CheckBox();
            this.allVehiclesAreNewAdvertisedKlebayCheckBox = new System.Windows.Forms.CheckBox();
            this.IsFilterForBCAActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // runAutoscoutCheckbox
            // 
            this.runAutoscoutCheckbox.AutoSize = true;
            this.runAutoscoutCheckbox.Location = new System.Drawing.Point(3, 27);
            this.runAutoscoutCheckbox.Name = "runAutoscoutCheckbox";
            this.runAutoscoutCheckbox.Size = new System.Drawing.Size(116, 17);
            this.runAutoscoutCheckbox.TabIndex = 1;
            this.runAutoscoutCheckbox.Text = "AutoScout24.de";
            this.runAutoscoutCheckbox.UseVisualStyleBackColor = true;
            this.runAutoscoutCheckbox.CheckedChanged += new System.EventHandler(this.OnRunAutoscoutCheckedChanged);
            // 
            // runMobileCheckbox
            // 
            this.runMobileCheckbox.AutoSize = true;
            this.runMobileCheckbox.Location = new System.Drawing.Point(3, 73);
            this.runMobileCheckbox.Name = "runMobileCheckbox";
            this.runMobileCheckbox.Size = new System.Drawing.Size(82, 17);
            this.runMobileCheckbox.TabIndex = 2;
            this.runMobileCheckbox.Text = "mobile.de";
            this.runMobileCheckbox.UseVisualStyleBackColor = true;
            this.runMobileCheckbox.CheckedChanged += new System.EventHandler(this.OnRunMobileCheckedChanged);
            // 
            // LabelBoersen
            // 
            this.LabelBoersen.BackColor = System.Drawing.Color.Silver;
            this.LabelBoersen.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelBoersen.Location = new System.Drawing.Point(0, 0);
            this.LabelBoersen.Name = "LabelBoersen";
            this.LabelBoersen.Size = new System.Drawing.Size(513, 20);
            this.LabelBoersen.TabIndex = 13;
            this.LabelBoersen.Text = "Börsenoptionen";
            this.LabelBoersen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NurFzNeuCheck
            // 
            this.NurFzNeuCheck.AutoSize = true;
            this.NurFzNeuCheck.Location = new System.Drawing.Point(3, 118);
            this.NurFzNeuCheck.Name = "NurFzNeuCheck";
            this.NurFzNeuCheck.Size = new System.Drawing.Size(242, 17);
            this.NurFzNeuCheck.TabIndex = 29;
            this.NurFzNeuCheck.Text = "Nur neu inserierte Fahrzeuge einlesen";
            this.NurFzNeuCheck.UseVisualStyleBackColor = true;
            this.NurFzNeuCheck.CheckedChanged += new System.EventHandler(this.OnNurFzNeuCheckedChanged);
            // 
            // NurFzDeutschlandCheck
            // 
            this.NurFzDeutschlandCheck.AutoSize = true;
            this.NurFzDeutschlandCheck.Location = new System.Drawing.Point(3, 141);
            this.NurFzDeutschlandCheck.Name = "NurFzDeutschlandCheck";
            this.NurFzDeutschlandCheck.Size = new System.Drawing.Size(257, 17);
            this.NurFzDeutschlandCheck.TabIndex = 28;
            this.NurFzDeutschlandCheck.Text = "Nur Fahrzeuge aus Deutschland einlesen";
            this.NurFzDeutschlandCheck.UseVisualStyleBackColor = true;
            this.NurFzDeutschlandCheck.CheckedChanged += new System.EventHandler(this.OnNurFzDeutschlandCheckedChanged);
            // 
            // IgnoreWhenMissingPhoneNumberCheck
            // 
            this.IgnoreWhenMissingPhoneNumberCheck.AutoSize = true;
            this.IgnoreWhenMissingPhoneNumberCheck.Location = new System.Drawing.Point(3, 164);
            this.IgnoreWhenMissingPhoneNumberCheck.Name = "IgnoreWhenMissingPhoneNumberCheck";
            this.IgnoreWhenMissingPhoneNumberCheck.Size = new System.Drawing.Size(370, 17);
            this.IgnoreWhenMissingPhoneNumberCheck.TabIndex = 30;
            this.IgnoreWhenMissingPhoneNumberCheck.Text = "Fahrzeuge ohne Telefonnummer nicht filtern (nur mobile.de)";
            this.IgnoreWhenMissingPhoneNumberCheck.UseVisualStyleBackColor = true;
            this.IgnoreWhenMissingPhoneNumberCheck.CheckedChanged += new System.EventHandler(this.OnIgnoreWhenMissingPhoneNumberCheckedChanged);
            // 
            // runKlebayCheckbox
            // 
            this.runKlebayCheckbox.AutoSize = true;
            this.runKlebayCheckbox.Location = new System.Drawing.Point(3, 50);
            this.runKlebayCheckbox.Name = "runKlebayCheckbox";
            this.runKlebayCheckbox.Size = new System.Drawing.Size(138, 17);
            this.runKlebayCheckbox.TabIndex = 17;
            this.runKlebayCheckbox.Text = "Kleinanzeigen";
            this.runKlebayCheckbox.UseVisualStyleBackColor = true;
            this.runKlebayCheckbox.CheckedChanged += new System.EventHandler(this.OnRunKlebayCheckedChanged);
            // 
            // allVehiclesAreNewAdvertisedKlebayCheckBox
            // 
            this.allVehiclesAreNewAdvertisedKlebayCheckBox.AutoSize = true;
            this.allVehiclesAreNewAdvertisedKlebayCheckBox.Location = new System.Drawing.Point(149, 50);
            this.allVehiclesAreNewAdvertisedKlebayCheckBox.Name = "allVehiclesAreNewAdvertisedKlebayCheckBox";
            this.allVehiclesAreNewAdvertisedKlebayCheckBox.Size = new System.Drawing.Size(363, 17);
            this.allVehiclesAreNewAdvertisedKlebayCheckBox.TabIndex = 31;
            this.allVehiclesAreNewAdvertisedKlebayCheckBox.Text = "Kleinanzeigen Inserate als neue Angebote behandeln";
            this.allVehiclesAreNewAdvertisedKlebayCheckBox.UseVisualStyleBackColor = true;
            this.allVehiclesAreNewAdvertisedKlebayCheckBox.CheckedChanged += new System.EventHandler(this.OnAllVehiclesAreNewAdvertisedKlebayCheckedChanged);
            // 
            // IsFilterForBCAActiveCheckBox
            // 
            this.IsFilterForBCAActiveCheckBox.AutoSize = true;
            this.IsFilterForBCAActiveCheckBox.Location = new System.Drawing.Point(3, 187);
            this.IsFilterForBCAActiveCheckBox.Name = "IsFilterForBCAActiveCheckBox";
            this.IsFilterForBCAActiveCheckBox.Size = new System.Drawing.Size(363, 17);
            this.IsFilterForBCAActiveCheckBox.TabIndex = 32;
            this.IsFilterForBCAActiveCheckBox.Text = "Aktive Filter für BCA verwenden.";
            this.IsFilterForBCAActiveCheckBox.UseVisualStyleBackColor = true;
            this.IsFilterForBCAActiveCheckBox.CheckedChanged += new System.EventHandler(this.OnIsFilterForBCAActiveCheckedChanged);
            this.IsFilterForBCAActiveCheckBox.Visible = false;
            // 
            // OptionenBoersenControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.allVehiclesAreNewAdvertisedKlebayCheckBox);
            this.Controls.Add(this.runKlebayCheckbox);
            this.Controls.Add(this.IgnoreWhenMissingPhoneNumberCheck);
            this.Controls.Add(this.NurFzNeuCheck);
            this.Controls.Add(this.NurFzDeutschlandCheck);
            this.Controls.Add(this.LabelBoersen);
            this.Controls.Add(this.runMobileCheckbox);
            this.Controls.Add(this.runAutoscoutCheckbox);
            this.Controls.Add(this.IsFilterForBCAActiveCheckBox);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "OptionenBoersenControl";
            this.Size = new System.Drawing.Size(513, 438);
            this.Load += new System.EventHandler(this.OptionenBoersenControlLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
