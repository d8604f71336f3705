using System;
using System.Windows.Forms;
using System.Drawing;


namespace Carbon.UserControls
{
  public partial class FiltereingabeLeerwerteControl
  {

    /// <summary>
    /// Designer variable used to keep track of non-visual components.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private Label LabelLeerwerteIgnorieren;
    internal CheckBox preis_checkBox;
    internal CheckBox erstzulassung_checkBox;
    internal CheckBox kilometerstand_checkBox;
    internal CheckBox kw_checkBox;
    internal CheckBox farbe_checkBox;
    internal CheckBox plzland_checkBox;
    internal CheckBox kategorie_checkBox;
    internal CheckBox hubraum_checkBox;
    internal CheckBox klima_checkBox;
    internal CheckBox getriebeart_checkBox;
    private CheckBox alle_ignorieren_checkBox;
    internal CheckBox freitext_checkBox;
    internal CheckBox schadstoff_checkBox;
    internal CheckBox umweltplakette_checkBox;
    internal CheckBox hauptuntersuchung_checkBox;
    internal CheckBox anzahldertueren_checkBox;
    internal CheckBox conditionUseageCheckBox;


    /// <summary>
    /// Disposes resources used by the control.
    /// </summary>
    /// <param name="disposing"><c>true</c> if managed resources should be
    /// disposed; otherwise, <c>false</c>.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
        {
          this.components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    void InitializeComponent()
    {
      this.preis_checkBox = new CheckBox();
      this.erstzulassung_checkBox = new CheckBox();
      this.kilometerstand_checkBox = new CheckBox();
      this.kw_checkBox = new CheckBox();
      this.farbe_checkBox = new CheckBox();
      this.plzland_checkBox = new CheckBox();
      this.kategorie_checkBox = new CheckBox();
      this.LabelLeerwerteIgnorieren = new Label();
      this.hubraum_checkBox = new CheckBox();
      this.klima_checkBox = new CheckBox();
      this.getriebeart_checkBox = new CheckBox();
      this.alle_ignorieren_checkBox = new CheckBox();
      this.freitext_checkBox = new CheckBox();
      this.schadstoff_checkBox = new CheckBox();
      this.umweltplakette_checkBox = new CheckBox();
      this.hauptuntersuchung_checkBox = new CheckBox();
      this.anzahldertueren_checkBox = new CheckBox();
      this.conditionUseageCheckBox = new CheckBox();
      this.SuspendLayout();
      //
      // preis_checkBox
      //
      this.preis_checkBox.AutoSize = true;
      this.preis_checkBox.Location = new Point(265, 117);
      this.preis_checkBox.Name = "preis_checkBox";
      this.preis_checkBox.Size = new Size(54, 17);
      this.preis_checkBox.TabIndex = 8;
      this.preis_checkBox.Text = "Preis";
      this.preis_checkBox.UseVisualStyleBackColor = true;
      this.preis_checkBox.CheckedChanged += new EventHandler(this.OnPreisCheckBoxCheckedChanged);
      //
      // erstzulassung_checkBox
      //
      this.erstzulassung_checkBox.AutoSize = true;
      this.erstzulassung_checkBox.Location = new Point(20, 71);
      this.erstzulassung_checkBox.Name = "erstzulassung_checkBox";
      this.erstzulassung_checkBox.Size = new Size(154, 17);
      this.erstzulassung_checkBox.TabIndex = 0;
      this.erstzulassung_checkBox.Text = "Erstzulassung/Baujahr";
      this.erstzulassung_checkBox.UseVisualStyleBackColor = true;
      this.erstzulassung_checkBox.CheckedChanged += new EventHandler(this.OnErstzulassungCheckBoxCheckedChanged);
      //
      // kilometerstand_checkBox
      //
      this.kilometerstand_checkBox.AutoSize = true;
      this.kilometerstand_checkBox.Location = new Point(20, 255);
      this.kilometerstand_checkBox.Name = "kilometerstand_checkBox";
      this.kilometerstand_checkBox.Size = new Size(112, 17);
      this.kilometerstand_checkBox.TabIndex = 4;
      this.kilometerstand_checkBox.Text = "Kilometerstand";
      this.kilometerstand_checkBox.UseVisualStyleBackColor = true;
      this.kilometerstand_checkBox.CheckedChanged += new EventHandler(this.OnKilometerstandCheckBoxCheckedChanged);
      //
      // kw_checkBox
      //
      this.kw_checkBox.AutoSize = true;
      this.kw_checkBox.Location = new Point(265, 71);
      this.kw_checkBox.Name = "kw_checkBox";
      this.kw_checkBox.Size = new Size(73, 17);
      this.kw_checkBox.TabIndex = 6;
      this.kw_checkBox.Text = "Leistung";
      this.kw_checkBox.UseVisualStyleBackColor = true;
      this.kw_checkBox.CheckedChanged += new EventHandler(this.OnLeistungCheckBoxCheckedChanged);
      //
      // farbe_checkBox
      //
      this.farbe_checkBox.AutoSize = true;
      this.farbe_checkBox.Location = new Point(20, 117);
      this.farbe_checkBox.Name = "farbe_checkBox";
      this.farbe_checkBox.Size = new Size(57, 17);
      this.farbe_checkBox.TabIndex = 1;
      this.farbe_checkBox.Text = "Farbe";
      this.farbe_checkBox.UseVisualStyleBackColor = true;
      this.farbe_checkBox.CheckedChanged += new EventHandler(this.OnAusserfarbeCheckBoxCheckedChanged);
      //
      // plzland_checkBox
      //
      this.plzland_checkBox.AutoSize = true;
      this.plzland_checkBox.Location = new Point(265, 94);
      this.plzland_checkBox.Name = "plzland_checkBox";
      this.plzland_checkBox.Size = new Size(103, 17);
      this.plzland_checkBox.TabIndex = 7;
      this.plzland_checkBox.Text = "PLZ und Land";
      this.plzland_checkBox.UseVisualStyleBackColor = true;
      this.plzland_checkBox.CheckedChanged += new EventHandler(this.OnLandCheckBoxCheckedChanged);
      //
      // kategorie_checkBox
      //
      this.kategorie_checkBox.AutoSize = true;
      this.kategorie_checkBox.Location = new Point(20, 232);
      this.kategorie_checkBox.Name = "kategorie_checkBox";
      this.kategorie_checkBox.Size = new Size(81, 17);
      this.kategorie_checkBox.TabIndex = 3;
      this.kategorie_checkBox.Text = "Kategorie";
      this.kategorie_checkBox.UseVisualStyleBackColor = true;
      this.kategorie_checkBox.CheckedChanged += new EventHandler(this.OnKategorieCheckBoxCheckedChanged);
      //
      // LabelLeerwerteIgnorieren
      //
      this.LabelLeerwerteIgnorieren.BackColor = Color.LightGray;
      this.LabelLeerwerteIgnorieren.Dock = DockStyle.Top;
      this.LabelLeerwerteIgnorieren.Location = new Point(0, 0);
      this.LabelLeerwerteIgnorieren.Margin = new Padding(0);
      this.LabelLeerwerteIgnorieren.Name = "LabelLeerwerteIgnorieren";
      this.LabelLeerwerteIgnorieren.Size = new Size(660, 20);
      this.LabelLeerwerteIgnorieren.TabIndex = 9;
      this.LabelLeerwerteIgnorieren.Text = " Fehlende/Falsche Angaben ignorieren und filtern";
      this.LabelLeerwerteIgnorieren.TextAlign = ContentAlignment.MiddleLeft;
      //
      // hubraum_checkBox
      //
      this.hubraum_checkBox.AutoSize = true;
      this.hubraum_checkBox.Location = new Point(20, 209);
      this.hubraum_checkBox.Name = "hubraum_checkBox";
      this.hubraum_checkBox.Size = new Size(78, 17);
      this.hubraum_checkBox.TabIndex = 2;
      this.hubraum_checkBox.Text = "Hubraum";
      this.hubraum_checkBox.UseVisualStyleBackColor = true;
      this.hubraum_checkBox.CheckedChanged += new EventHandler(this.OnHubraumCheckBoxCheckedChanged);
      //
      // klima_checkBox
      //
      this.klima_checkBox.AutoSize = true;
      this.klima_checkBox.Location = new Point(265, 48);
      this.klima_checkBox.Name = "klima_checkBox";
      this.klima_checkBox.Size = new Size(107, 17);
      this.klima_checkBox.TabIndex = 5;
      this.klima_checkBox.Text = "Klimatisierung";
      this.klima_checkBox.UseVisualStyleBackColor = true;
      this.klima_checkBox.CheckedChanged += new EventHandler(this.OnKlimaCheckBoxCheckedChanged);
      //
      // getriebeart_checkBox
      //
      this.getriebeart_checkBox.AutoSize = true;
      this.getriebeart_checkBox.Location = new Point(20, 163);
      this.getriebeart_checkBox.Name = "getriebeart_checkBox";
      this.getriebeart_checkBox.Size = new Size(91, 17);
      this.getriebeart_checkBox.TabIndex = 10;
      this.getriebeart_checkBox.Text = "Getriebeart";
      this.getriebeart_checkBox.UseVisualStyleBackColor = true;
      this.getriebeart_checkBox.CheckedChanged += new EventHandler(this.OnGetriebeartCheckBoxCheckedChanged);
      //
      // alle_ignorieren_checkBox
      //
      this.alle_ignorieren_checkBox.AutoSize = true;
      this.alle_ignorieren_checkBox.Location = new Point(9, 25);
      this.alle_ignorieren_checkBox.Name = "alle_ignorieren_checkBox";
      this.alle_ignorieren_checkBox.Size = new Size(337, 17);
      this.alle_ignorieren_checkBox.TabIndex = 11;
      this.alle_ignorieren_checkBox.Text = "Alle fehlenden/falschen Angaben ignorieren und filtern";
      this.alle_ignorieren_checkBox.UseVisualStyleBackColor = true;
      this.alle_ignorieren_checkBox.CheckedChanged += new EventHandler(this.OnAlleIgnorierenCheckBoxCheckedChanged);
      //
      // freitext_checkBox
      //
      this.freitext_checkBox.AutoSize = true;
      this.freitext_checkBox.Location = new Point(20, 140);
      this.freitext_checkBox.Name = "freitext_checkBox";
      this.freitext_checkBox.Size = new Size(140, 17);
      this.freitext_checkBox.TabIndex = 12;
      this.freitext_checkBox.Text = "Freitext Information";
      this.freitext_checkBox.UseVisualStyleBackColor = true;
      this.freitext_checkBox.CheckedChanged += new EventHandler(this.OnFreitextCheckBoxCheckedChanged);
      //
      // schadstoff_checkBox
      //
      this.schadstoff_checkBox.AutoSize = true;
      this.schadstoff_checkBox.Location = new Point(265, 140);
      this.schadstoff_checkBox.Name = "schadstoff_checkBox";
      this.schadstoff_checkBox.Size = new Size(122, 17);
      this.schadstoff_checkBox.TabIndex = 13;
      this.schadstoff_checkBox.Text = "Schadstoffklasse";
      this.schadstoff_checkBox.UseVisualStyleBackColor = true;
      this.schadstoff_checkBox.CheckedChanged += new EventHandler(this.OnSchadstoffCheckBoxCheckedChanged);
      //
      // umweltplakette_checkBox
      //
      this.umweltplakette_checkBox.AutoSize = true;
      this.umweltplakette_checkBox.Location = new Point(265, 163);
      this.umweltplakette_checkBox.Name = "umweltplakette_checkBox";
      this.umweltplakette_checkBox.Size = new Size(114, 17);
      this.umweltplakette_checkBox.TabIndex = 14;
      this.umweltplakette_checkBox.Text = "Umweltplakette";
      this.umweltplakette_checkBox.UseVisualStyleBackColor = true;
      this.umweltplakette_checkBox.CheckedChanged += new EventHandler(this.OnUmweltplaketteCheckBoxCheckedChanged);
      //
      // hauptuntersuchung_checkBox
      //
      this.hauptuntersuchung_checkBox.AutoSize = true;
      this.hauptuntersuchung_checkBox.Location = new Point(20, 186);
      this.hauptuntersuchung_checkBox.Name = "hauptuntersuchung_checkBox";
      this.hauptuntersuchung_checkBox.Size = new Size(136, 17);
      this.hauptuntersuchung_checkBox.TabIndex = 15;
      this.hauptuntersuchung_checkBox.Text = "Hauptuntersuchung";
      this.hauptuntersuchung_checkBox.UseVisualStyleBackColor = true;
      this.hauptuntersuchung_checkBox.CheckedChanged += new EventHandler(this.OnHauptuntersuchungCheckBoxCheckedChanged);
      //
      // anzahldertueren_checkBox
      //
      this.anzahldertueren_checkBox.AutoSize = true;
      this.anzahldertueren_checkBox.Location = new Point(20, 48);
      this.anzahldertueren_checkBox.Name = "anzahldertueren_checkBox";
      this.anzahldertueren_checkBox.Size = new Size(124, 17);
      this.anzahldertueren_checkBox.TabIndex = 17;
      this.anzahldertueren_checkBox.Text = "Anzahl der Türen";
      this.anzahldertueren_checkBox.UseVisualStyleBackColor = true;
      this.anzahldertueren_checkBox.CheckedChanged += new EventHandler(this.OnAnzahldertuerenCheckBoxCheckedChanged);
      //
      // conditionUseageCheckBox
      //
      this.conditionUseageCheckBox.AutoSize = true;
      this.conditionUseageCheckBox.Location = new Point(20, 94);
      this.conditionUseageCheckBox.Name = "conditionUseageCheckBox";
      this.conditionUseageCheckBox.Size = new Size(93, 17);
      this.conditionUseageCheckBox.TabIndex = 18;
      this.conditionUseageCheckBox.Text = "Fahrzeugart";
      this.conditionUseageCheckBox.UseVisualStyleBackColor = true;
      this.conditionUseageCheckBox.CheckedChanged += new EventHandler(this.OnConditionUseageCheckBoxCheckedChanged);
      //
      // FiltereingabeLeerwerteControl
      //
      this.AutoScaleDimensions = new SizeF(7F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoSize = true;
      this.Controls.Add(this.conditionUseageCheckBox);
      this.Controls.Add(this.anzahldertueren_checkBox);
      this.Controls.Add(this.hauptuntersuchung_checkBox);
      this.Controls.Add(this.umweltplakette_checkBox);
      this.Controls.Add(this.schadstoff_checkBox);
      this.Controls.Add(this.freitext_checkBox);
      this.Controls.Add(this.alle_ignorieren_checkBox);
      this.Controls.Add(this.getriebeart_checkBox);
      this.Controls.Add(this.klima_checkBox);
      this.Controls.Add(this.hubraum_checkBox);
      this.Controls.Add(this.LabelLeerwerteIgnorieren);
      this.Controls.Add(this.kategorie_checkBox);
      this.Controls.Add(this.plzland_checkBox);
      this.Controls.Add(this.farbe_checkBox);
      this.Controls.Add(this.kw_checkBox);
      this.Controls.Add(this.kilometerstand_checkBox);
      this.Controls.Add(this.erstzulassung_checkBox);
      this.Controls.Add(this.preis_checkBox);
      this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.Name = "FiltereingabeLeerwerteControl";
      this.Size = new Size(660, 507);
      this.Load += new EventHandler(this.OnFiltereingabeLeerwerteControlLoad);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
