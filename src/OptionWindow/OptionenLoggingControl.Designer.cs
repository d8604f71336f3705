namespace Carbon.OptionWindow
{
    partial class OptionenLoggingControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.headlineLabel = new System.Windows.Forms.Label();
            this.logSocketsConnectionCheckBox = new System.Windows.Forms.CheckBox();
            this.logSocketsVehicleThroughputCheckBox = new System.Windows.Forms.CheckBox();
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
            this.headlineLabel.TabIndex = 14;
            this.headlineLabel.Text = "Fehlerprotokolle";
            this.headlineLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // logSocketsConnectionCheckBox
            // 
            this.logSocketsConnectionCheckBox.AutoSize = true;
            this.logSocketsConnectionCheckBox.Location = new System.Drawing.Point(3, 28);
            this.logSocketsConnectionCheckBox.Name = "logSocketsConnectionCheckBox";
            this.logSocketsConnectionCheckBox.Size = new System.Drawing.Size(226, 17);
            this.logSocketsConnectionCheckBox.TabIndex = 16;
            this.logSocketsConnectionCheckBox.Text = "Socketverbindungen protokollieren";
            this.logSocketsConnectionCheckBox.UseVisualStyleBackColor = true;
            this.logSocketsConnectionCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChangedLogSocketsConnection);
            // 
            // logSocketsVehicleThroughputCheckBox
            // 
            this.logSocketsVehicleThroughputCheckBox.AutoSize = true;
            this.logSocketsVehicleThroughputCheckBox.Location = new System.Drawing.Point(3, 51);
            this.logSocketsVehicleThroughputCheckBox.Name = "logSocketsVehicleThroughputCheckBox";
            this.logSocketsVehicleThroughputCheckBox.Size = new System.Drawing.Size(287, 17);
            this.logSocketsVehicleThroughputCheckBox.TabIndex = 17;
            this.logSocketsVehicleThroughputCheckBox.Text = "Fahrzeugdurchsatz der Sockets protokollieren";
            this.logSocketsVehicleThroughputCheckBox.UseVisualStyleBackColor = true;
            this.logSocketsVehicleThroughputCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChangedLogSocketsVehicleThroughput);
            // 
            // OptionenLoggingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.logSocketsVehicleThroughputCheckBox);
            this.Controls.Add(this.logSocketsConnectionCheckBox);
            this.Controls.Add(this.headlineLabel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Name = "OptionenLoggingControl";
            this.Size = new System.Drawing.Size(513, 348);
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label headlineLabel;
        private System.Windows.Forms.CheckBox logSocketsConnectionCheckBox;
        private System.Windows.Forms.CheckBox logSocketsVehicleThroughputCheckBox;
    }
}
