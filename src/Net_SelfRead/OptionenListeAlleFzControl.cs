/*
 * Presents the column settings for the all-vehicles list: a checkable list of columns, a width
 * spinner, two time-format radio buttons and action buttons, all handed out through the interface
 * properties. The control attaches no event handlers of its own, so every behaviour comes from
 * code that reads these properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;
using System.Management;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using Carbon.Interfaces;

namespace Carbon.Net_SelfRead
{
    public class OptionenListeAlleFzControl : UserControl, IColumnsSettingsControl
    {
        private System.ComponentModel.IContainer components;
        private ListView ListeVerfuegbareSpalten;
        private Label LabelSpalten;
        private Button ButtonNachOben;
        private Button ButtonNachUnten;
        private Button ButtonStandard;
        /// <summary>
        /// The designer limits the width spinner to 20 through 3000 and starts it at 20.
        /// </summary>
        private NumericUpDown UpDownBreite;
        private Button ButtonSetGefilterteFz;
        /// <summary>
        /// Both radio buttons have this control as their parent, so WinForms keeps them mutually
        /// exclusive.
        /// </summary>
        private RadioButton radioButton_nurUhrzeit;
        private RadioButton radioButton_DatumundUhrzeit;

        public OptionenListeAlleFzControl()
        {
            InitializeComponent();
        }

        public Button ApplyToFilteredVehiclesButton { get { return ButtonSetGefilterteFz; } }
        public ListView ColumnsListView { get { return ListeVerfuegbareSpalten; } }

        public RadioButton LongTimeFormatRadioButton { get { return radioButton_DatumundUhrzeit; } }
        public RadioButton ShortTimeFormatRadioButton { get { return radioButton_nurUhrzeit; } }

        /// <summary>
        /// Returns null because this panel has no font button, so callers of the interface must
        /// check for null before wiring it.
        /// </summary>
        public Button ChangeFontButton { get { return null; } }
        public Button PositionIncreaseButton { get { return ButtonNachOben; } }
        public Button PositionDecreaseButton { get { return ButtonNachUnten; } }
        public Button DefaultButton { get { return ButtonStandard; } }

        /// <summary>
        /// This property and SettingsDescriptionLabel return the same header label, so text set
        /// through one shows through the other.
        /// </summary>
        public Label FontDescriptionLabel { get { return LabelSpalten; } }
        public NumericUpDown WidthNumericUpDown { get { return UpDownBreite; } }

        public Label SettingsDescriptionLabel { get { return LabelSpalten; } }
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
            this.ListeVerfuegbareSpalten = new System.Windows.Forms.ListView();
            this.LabelSpalten = new System.Windows.Forms.Label();
            this.ButtonNachOben = new System.Windows.Forms.Button();
            this.ButtonNachUnten = new System.Windows.Forms.Button();
            this.ButtonStandard = new System.Windows.Forms.Button();
            this.UpDownBreite = new System.Windows.Forms.NumericUpDown();
            this.ButtonSetGefilterteFz = new System.Windows.Forms.Button();
            this.radioButton_nurUhrzeit = new System.Windows.Forms.RadioButton();
            this.radioButton_DatumundUhrzeit = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownBreite)).BeginInit();
            this.SuspendLayout();
            // ListeVerfuegbareSpalten
            this.ListeVerfuegbareSpalten.AllowDrop = true;
            this.ListeVerfuegbareSpalten.CheckBoxes = true;
            this.ListeVerfuegbareSpalten.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ListeVerfuegbareSpalten.FullRowSelect = true;
            this.ListeVerfuegbareSpalten.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListeVerfuegbareSpalten.Location = new System.Drawing.Point(0, 23);
            this.ListeVerfuegbareSpalten.MultiSelect = false;
            this.ListeVerfuegbareSpalten.Name = "ListeVerfuegbareSpalten";
            this.ListeVerfuegbareSpalten.Size = new System.Drawing.Size(283, 415);
            this.ListeVerfuegbareSpalten.TabIndex = 0;
            this.ListeVerfuegbareSpalten.UseCompatibleStateImageBehavior = false;
            this.ListeVerfuegbareSpalten.View = System.Windows.Forms.View.List;
            // LabelSpalten
            this.LabelSpalten.BackColor = System.Drawing.Color.Silver;
            this.LabelSpalten.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelSpalten.Location = new System.Drawing.Point(0, 0);
            this.LabelSpalten.Name = "LabelSpalten";
            this.LabelSpalten.Size = new System.Drawing.Size(513, 20);
            this.LabelSpalten.TabIndex = 2;
            this.LabelSpalten.Text = "Alle Fahrzeuge - Aktivierte Spalten und Reihenfolge";
            this.LabelSpalten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // ButtonNachOben
            this.ButtonNachOben.Location = new System.Drawing.Point(289, 23);
            this.ButtonNachOben.Name = "ButtonNachOben";
            this.ButtonNachOben.Size = new System.Drawing.Size(87, 23);
            this.ButtonNachOben.TabIndex = 3;
            this.ButtonNachOben.Text = "Nach oben";
            this.ButtonNachOben.UseVisualStyleBackColor = true;
            // ButtonNachUnten
            this.ButtonNachUnten.Location = new System.Drawing.Point(289, 52);
            this.ButtonNachUnten.Name = "ButtonNachUnten";
            this.ButtonNachUnten.Size = new System.Drawing.Size(87, 23);
            this.ButtonNachUnten.TabIndex = 4;
            this.ButtonNachUnten.Text = "Nach unten";
            this.ButtonNachUnten.UseVisualStyleBackColor = true;
            // ButtonStandard
            this.ButtonStandard.AutoSize = true;
            this.ButtonStandard.Location = new System.Drawing.Point(289, 412);
            this.ButtonStandard.Name = "ButtonStandard";
            this.ButtonStandard.Size = new System.Drawing.Size(224, 23);
            this.ButtonStandard.TabIndex = 5;
            this.ButtonStandard.Text = "Auf Standard zurücksetzen";
            this.ButtonStandard.UseVisualStyleBackColor = true;
            // UpDownBreite
            this.UpDownBreite.Location = new System.Drawing.Point(289, 81);
            this.UpDownBreite.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.UpDownBreite.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.UpDownBreite.Name = "UpDownBreite";
            this.UpDownBreite.Size = new System.Drawing.Size(87, 21);
            this.UpDownBreite.TabIndex = 7;
            this.UpDownBreite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.UpDownBreite.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // ButtonSetGefilterteFz
            this.ButtonSetGefilterteFz.Location = new System.Drawing.Point(289, 383);
            this.ButtonSetGefilterteFz.Name = "ButtonSetGefilterteFz";
            this.ButtonSetGefilterteFz.Size = new System.Drawing.Size(224, 23);
            this.ButtonSetGefilterteFz.TabIndex = 8;
            this.ButtonSetGefilterteFz.Text = "In \"Gefilterte Fahrzeuge\" übertragen";
            this.ButtonSetGefilterteFz.UseVisualStyleBackColor = true;
            // radioButton_nurUhrzeit
            this.radioButton_nurUhrzeit.AutoSize = true;
            this.radioButton_nurUhrzeit.Location = new System.Drawing.Point(289, 131);
            this.radioButton_nurUhrzeit.Name = "radioButton_nurUhrzeit";
            this.radioButton_nurUhrzeit.Size = new System.Drawing.Size(143, 17);
            this.radioButton_nurUhrzeit.TabIndex = 9;
            this.radioButton_nurUhrzeit.TabStop = true;
            this.radioButton_nurUhrzeit.Text = "nur Uhrzeit anzeigen";
            this.radioButton_nurUhrzeit.UseVisualStyleBackColor = true;
            // radioButton_DatumundUhrzeit
            this.radioButton_DatumundUhrzeit.AutoSize = true;
            this.radioButton_DatumundUhrzeit.Location = new System.Drawing.Point(289, 154);
            this.radioButton_DatumundUhrzeit.Name = "radioButton_DatumundUhrzeit";
            this.radioButton_DatumundUhrzeit.Size = new System.Drawing.Size(187, 17);
            this.radioButton_DatumundUhrzeit.TabIndex = 10;
            this.radioButton_DatumundUhrzeit.TabStop = true;
            this.radioButton_DatumundUhrzeit.Text = "Datum und Uhrzeit anzeigen";
            this.radioButton_DatumundUhrzeit.UseVisualStyleBackColor = true;
            // OptionenListeAlleFzControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioButton_DatumundUhrzeit);
            this.Controls.Add(this.radioButton_nurUhrzeit);
            this.Controls.Add(this.ButtonSetGefilterteFz);
            this.Controls.Add(this.UpDownBreite);
            this.Controls.Add(this.ButtonStandard);
            this.Controls.Add(this.ButtonNachUnten);
            this.Controls.Add(this.ButtonNachOben);
            this.Controls.Add(this.LabelSpalten);
            this.Controls.Add(this.ListeVerfuegbareSpalten);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "OptionenListeAlleFzControl";
            this.Size = new System.Drawing.Size(513, 438);
            ((System.ComponentModel.ISupportInitialize)(this.UpDownBreite)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
