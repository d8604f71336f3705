namespace Carbon.OptionWindow
{
    partial class OptionPricingExtentedControl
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
            this.LabelPricing = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.positiveThresholdTextbox = new Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus();
            this.label1 = new System.Windows.Forms.Label();
            this.negativeThresholdTextbox = new Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus();
            this.hideNegativeMarginCheckBox = new System.Windows.Forms.CheckBox();
            this.logPricingCheckBox = new System.Windows.Forms.CheckBox();
            this.includeFeaturesForPricingCheckBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.margingDisplayLimitMinTextBox = new Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus();
            this.margingDisplayLimitMaxTextBox = new Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus();
            this.useMargingDisplayLimitCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.onlyPrivateWhenMakeModelMissingCheckBox = new System.Windows.Forms.CheckBox();
            this.showPriceMargingInListCheckBox = new System.Windows.Forms.CheckBox();
            this.littleMargingDisplayThresholdTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.showPriceMargingInDetailsCheckBox = new System.Windows.Forms.CheckBox();
            this.showPriceProposalInPricingResultWindowCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // LabelPricing
            // 
            this.LabelPricing.BackColor = System.Drawing.Color.Silver;
            this.LabelPricing.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelPricing.Location = new System.Drawing.Point(0, 0);
            this.LabelPricing.Name = "LabelPricing";
            this.LabelPricing.Size = new System.Drawing.Size(513, 20);
            this.LabelPricing.TabIndex = 15;
            this.LabelPricing.Text = "Einpreisung (Erweitert)";
            this.LabelPricing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(171, 212);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(128, 13);
            this.label5.TabIndex = 72;
            this.label5.Text = "positiver Schwellwert";
            // 
            // positiveThresholdTextbox
            // 
            this.positiveThresholdTextbox.Location = new System.Drawing.Point(174, 233);
            this.positiveThresholdTextbox.Name = "positiveThresholdTextbox";
            this.positiveThresholdTextbox.Size = new System.Drawing.Size(142, 21);
            this.positiveThresholdTextbox.TabIndex = 9;
            this.positiveThresholdTextbox.TextChanged += new System.EventHandler(this.OnPositiveThresholdTextboxTextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 212);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 70;
            this.label1.Text = "negativer Schwellwert";
            // 
            // negativeThresholdTextbox
            // 
            this.negativeThresholdTextbox.Location = new System.Drawing.Point(6, 233);
            this.negativeThresholdTextbox.Name = "negativeThresholdTextbox";
            this.negativeThresholdTextbox.Size = new System.Drawing.Size(142, 21);
            this.negativeThresholdTextbox.TabIndex = 8;
            this.negativeThresholdTextbox.TextChanged += new System.EventHandler(this.OnNegativeThresholdTextboxTextChanged);
            // 
            // hideNegativeMarginCheckBox
            // 
            this.hideNegativeMarginCheckBox.AutoSize = true;
            this.hideNegativeMarginCheckBox.Location = new System.Drawing.Point(6, 336);
            this.hideNegativeMarginCheckBox.Name = "hideNegativeMarginCheckBox";
            this.hideNegativeMarginCheckBox.Size = new System.Drawing.Size(387, 17);
            this.hideNegativeMarginCheckBox.TabIndex = 13;
            this.hideNegativeMarginCheckBox.Text = "Keine negative Marge anzeigen (\"Keine Marge\" wird angezeigt)";
            this.hideNegativeMarginCheckBox.UseVisualStyleBackColor = true;
            this.hideNegativeMarginCheckBox.CheckedChanged += new System.EventHandler(this.OnHideNegativeMarginCheckBoxCheckedChanged);
            // 
            // logPricingCheckBox
            // 
            this.logPricingCheckBox.AutoSize = true;
            this.logPricingCheckBox.Location = new System.Drawing.Point(3, 28);
            this.logPricingCheckBox.Name = "logPricingCheckBox";
            this.logPricingCheckBox.Size = new System.Drawing.Size(175, 17);
            this.logPricingCheckBox.TabIndex = 0;
            this.logPricingCheckBox.Text = "Einpreisung protokollieren";
            this.logPricingCheckBox.UseVisualStyleBackColor = true;
            this.logPricingCheckBox.CheckedChanged += new System.EventHandler(this.OnLogPricingCheckBoxCheckedChanged);
            // 
            // includeFeaturesForPricingCheckBox
            // 
            this.includeFeaturesForPricingCheckBox.AutoSize = true;
            this.includeFeaturesForPricingCheckBox.Location = new System.Drawing.Point(3, 51);
            this.includeFeaturesForPricingCheckBox.Name = "includeFeaturesForPricingCheckBox";
            this.includeFeaturesForPricingCheckBox.Size = new System.Drawing.Size(283, 17);
            this.includeFeaturesForPricingCheckBox.TabIndex = 1;
            this.includeFeaturesForPricingCheckBox.Text = "Ausstattungen bei der Einpreisung berücksichtigen";
            this.includeFeaturesForPricingCheckBox.UseVisualStyleBackColor = true;
            this.includeFeaturesForPricingCheckBox.CheckedChanged += new System.EventHandler(this.OnIncludeFeaturesForPricingCheckBoxCheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(171, 259);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 13);
            this.label2.TabIndex = 66;
            this.label2.Text = "max positive Marge";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 259);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 13);
            this.label4.TabIndex = 65;
            this.label4.Text = "min negative Marge";
            // 
            // margingDisplayLimitMinTextBox
            // 
            this.margingDisplayLimitMinTextBox.Location = new System.Drawing.Point(6, 277);
            this.margingDisplayLimitMinTextBox.Name = "margingDisplayLimitMinTextBox";
            this.margingDisplayLimitMinTextBox.Size = new System.Drawing.Size(142, 21);
            this.margingDisplayLimitMinTextBox.TabIndex = 10;
            this.margingDisplayLimitMinTextBox.TextChanged += new System.EventHandler(this.OnMargingDisplayLimitMinTextBoxTextChanged);
            // 
            // margingDisplayLimitMaxTextBox
            // 
            this.margingDisplayLimitMaxTextBox.Location = new System.Drawing.Point(174, 277);
            this.margingDisplayLimitMaxTextBox.Name = "margingDisplayLimitMaxTextBox";
            this.margingDisplayLimitMaxTextBox.Size = new System.Drawing.Size(142, 21);
            this.margingDisplayLimitMaxTextBox.TabIndex = 11;
            this.margingDisplayLimitMaxTextBox.TextChanged += new System.EventHandler(this.OnMargingDisplayLimitMaxTextBoxTextChanged);
            // 
            // useMargingDisplayLimitCheckBox
            // 
            this.useMargingDisplayLimitCheckBox.AutoSize = true;
            this.useMargingDisplayLimitCheckBox.Location = new System.Drawing.Point(3, 193);
            this.useMargingDisplayLimitCheckBox.Name = "useMargingDisplayLimitCheckBox";
            this.useMargingDisplayLimitCheckBox.Size = new System.Drawing.Size(313, 17);
            this.useMargingDisplayLimitCheckBox.TabIndex = 7;
            this.useMargingDisplayLimitCheckBox.Text = "Begrenzung für die Anzeige der Marge verwenden";
            this.useMargingDisplayLimitCheckBox.UseVisualStyleBackColor = true;
            this.useMargingDisplayLimitCheckBox.CheckedChanged += new System.EventHandler(this.OnUseMargingDisplayLimitCheckBoxCheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(343, 13);
            this.label3.TabIndex = 61;
            this.label3.Text = "wenn im Filter keine Marke oder kein Modell angegeben ist";
            // 
            // onlyPrivateWhenMakeModelMissingCheckBox
            // 
            this.onlyPrivateWhenMakeModelMissingCheckBox.AutoSize = true;
            this.onlyPrivateWhenMakeModelMissingCheckBox.Location = new System.Drawing.Point(3, 74);
            this.onlyPrivateWhenMakeModelMissingCheckBox.Name = "onlyPrivateWhenMakeModelMissingCheckBox";
            this.onlyPrivateWhenMakeModelMissingCheckBox.Size = new System.Drawing.Size(282, 17);
            this.onlyPrivateWhenMakeModelMissingCheckBox.TabIndex = 3;
            this.onlyPrivateWhenMakeModelMissingCheckBox.Text = "Nur private Inserate automatisch einpreisen ";
            this.onlyPrivateWhenMakeModelMissingCheckBox.UseVisualStyleBackColor = true;
            this.onlyPrivateWhenMakeModelMissingCheckBox.CheckedChanged += new System.EventHandler(this.OnOnlyPrivateWhenMakeModelMissingCheckBoxCheckedChanged);
            // 
            // showPriceMargingInListCheckBox
            // 
            this.showPriceMargingInListCheckBox.AutoSize = true;
            this.showPriceMargingInListCheckBox.Location = new System.Drawing.Point(3, 120);
            this.showPriceMargingInListCheckBox.Name = "showPriceMargingInListCheckBox";
            this.showPriceMargingInListCheckBox.Size = new System.Drawing.Size(283, 17);
            this.showPriceMargingInListCheckBox.TabIndex = 4;
            this.showPriceMargingInListCheckBox.Text = "Marge statt Preisvorschlag in Listen anzeigen";
            this.showPriceMargingInListCheckBox.UseVisualStyleBackColor = true;
            this.showPriceMargingInListCheckBox.CheckedChanged += new System.EventHandler(this.OnShowPriceMarginInListCheckBoxCheckedChanged);
            // 
            // littleMargingDisplayThresholdTextBox
            // 
            this.littleMargingDisplayThresholdTextBox.Location = new System.Drawing.Point(222, 307);
            this.littleMargingDisplayThresholdTextBox.Name = "littleMargingDisplayThresholdTextBox";
            this.littleMargingDisplayThresholdTextBox.Size = new System.Drawing.Size(94, 21);
            this.littleMargingDisplayThresholdTextBox.TabIndex = 12;
            this.littleMargingDisplayThresholdTextBox.TextChanged += new System.EventHandler(this.OnlittleMargingDisplayThresholdTextBox_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 310);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(213, 13);
            this.label6.TabIndex = 74;
            this.label6.Text = "\"Wenig Marge\" anzeigen wenn unter";
            // 
            // showPriceMargingInDetailsCheckBox
            // 
            this.showPriceMargingInDetailsCheckBox.AutoSize = true;
            this.showPriceMargingInDetailsCheckBox.Location = new System.Drawing.Point(3, 147);
            this.showPriceMargingInDetailsCheckBox.Name = "showPriceMargingInDetailsCheckBox";
            this.showPriceMargingInDetailsCheckBox.Size = new System.Drawing.Size(323, 17);
            this.showPriceMargingInDetailsCheckBox.TabIndex = 5;
            this.showPriceMargingInDetailsCheckBox.Text = "Marge statt Preisvorschlag in Detailansicht anzeigen";
            this.showPriceMargingInDetailsCheckBox.UseVisualStyleBackColor = true;
            this.showPriceMargingInDetailsCheckBox.CheckedChanged += new System.EventHandler(this.OnShowPriceMargingInDetailsCheckBoxCheckedChanged);
            // 
            // showPriceProposalInPricingResultWindowCheckBox
            // 
            this.showPriceProposalInPricingResultWindowCheckBox.AutoSize = true;
            this.showPriceProposalInPricingResultWindowCheckBox.Location = new System.Drawing.Point(3, 170);
            this.showPriceProposalInPricingResultWindowCheckBox.Name = "showPriceProposalInPricingResultWindowCheckBox";
            this.showPriceProposalInPricingResultWindowCheckBox.Size = new System.Drawing.Size(298, 17);
            this.showPriceProposalInPricingResultWindowCheckBox.TabIndex = 6;
            this.showPriceProposalInPricingResultWindowCheckBox.Text = "Preisvorschlag im Einpreisungsfenster anzeigen";
            this.showPriceProposalInPricingResultWindowCheckBox.UseVisualStyleBackColor = true;
            this.showPriceProposalInPricingResultWindowCheckBox.CheckedChanged += new System.EventHandler(this.OnShowPriceProposalInPricingResultWindowCheckBoxCheckedChanged);
            // 
            // OptionPricingExtentedControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.showPriceProposalInPricingResultWindowCheckBox);
            this.Controls.Add(this.showPriceMargingInDetailsCheckBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.littleMargingDisplayThresholdTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.positiveThresholdTextbox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.negativeThresholdTextbox);
            this.Controls.Add(this.hideNegativeMarginCheckBox);
            this.Controls.Add(this.logPricingCheckBox);
            this.Controls.Add(this.includeFeaturesForPricingCheckBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.margingDisplayLimitMinTextBox);
            this.Controls.Add(this.margingDisplayLimitMaxTextBox);
            this.Controls.Add(this.useMargingDisplayLimitCheckBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.onlyPrivateWhenMakeModelMissingCheckBox);
            this.Controls.Add(this.showPriceMargingInListCheckBox);
            this.Controls.Add(this.LabelPricing);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Name = "OptionPricingExtentedControl";
            this.Size = new System.Drawing.Size(513, 429);
            this.Load += new System.EventHandler(this.OptionPricingExtentedControlLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LabelPricing;
        private System.Windows.Forms.Label label5;
        private Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus positiveThresholdTextbox;
        private System.Windows.Forms.Label label1;
        private Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus negativeThresholdTextbox;
        private System.Windows.Forms.CheckBox hideNegativeMarginCheckBox;
        private System.Windows.Forms.CheckBox logPricingCheckBox;
        private System.Windows.Forms.CheckBox includeFeaturesForPricingCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus margingDisplayLimitMinTextBox;
        private Carbon.IxneNia.Views.CustomControls.NumericTextBoxWithMinus margingDisplayLimitMaxTextBox;
        private System.Windows.Forms.CheckBox useMargingDisplayLimitCheckBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox onlyPrivateWhenMakeModelMissingCheckBox;
        private System.Windows.Forms.CheckBox showPriceMargingInListCheckBox;
        private System.Windows.Forms.TextBox littleMargingDisplayThresholdTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox showPriceMargingInDetailsCheckBox;
        private System.Windows.Forms.CheckBox showPriceProposalInPricingResultWindowCheckBox;
    }
}
