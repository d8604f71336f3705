/*
 * Keeps sixteen boolean properties, one per vehicle field, in step with sixteen field checkboxes
 * and one master checkbox that stands for "all of them". The Load handler copies the properties
 * into the checkboxes. After that, each field checkbox's CheckedChanged handler writes its
 * property back and recomputes the master box. Toggling the master box by hand sets every field
 * checkbox, and their handlers then update the properties. The properties are read into the
 * checkboxes only at Load, so a property set later does not move its checkbox or the master box.
 */
using System;
using System.Windows.Forms;

using Carbon.Configs;

namespace Carbon.UserControls
{
  public partial class FiltereingabeLeerwerteControl : UserControl
  {
    /// <summary>
    /// These properties are the control's state: a caller can set them before Load and read them
    /// back afterwards, since every field checkbox handler copies its Checked value into its
    /// property.
    /// </summary>
    public bool leerAnzahlDerTueren { get; set; }
    public bool leerPreis { get; set; }
    public bool leerErstzulassung { get; set; }
    public bool leerKilometerstand { get; set; }
    public bool leerKlima { get; set; }
    public bool leerGetriebeart { get; set; }
    public bool leerHubraum { get; set; }
    public bool leerKategorie { get; set; }
    public bool leerKw { get; set; }
    public bool leerFarbe { get; set; }
    public bool leerPlzUndLand { get; set; }
    public bool leerFreitext { get; set; }
    public bool leerSchadstoff { get; set; }
    public bool leerUmweltplakette { get; set; }
    public bool leerHauptuntersuchung { get; set; }
    public bool IgnoreMissingConditionUsage { get; set; }

    public FiltereingabeLeerwerteControl()
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
      // Runs after InitializeComponent so the theme colors replace the LightGray label background
      // and default colors set by the designer code.
      this.BackColor = AppsColorTheme.WindowBackgroundColor;
      LabelLeerwerteIgnorieren.BackColor = AppsColorTheme.LabelBackgroundColor;
      LabelLeerwerteIgnorieren.ForeColor = AppsColorTheme.LabelTextColor;
    }


    void OnFiltereingabeLeerwerteControlLoad(object sender, EventArgs e)
    {
      // Each assignment that actually changes a checkbox fires its CheckedChanged handler, which
      // writes the same value back to the property and recomputes the master box; an assignment
      // that leaves Checked unchanged fires nothing.
      anzahldertueren_checkBox.Checked = this.leerAnzahlDerTueren;
      preis_checkBox.Checked = this.leerPreis;
      erstzulassung_checkBox.Checked = this.leerErstzulassung;
      getriebeart_checkBox.Checked = this.leerGetriebeart;
      hubraum_checkBox.Checked = this.leerHubraum;
      kilometerstand_checkBox.Checked = this.leerKilometerstand;
      klima_checkBox.Checked = this.leerKlima;
      kategorie_checkBox.Checked = this.leerKategorie;
      kw_checkBox.Checked = this.leerKw;
      farbe_checkBox.Checked = this.leerFarbe;
      plzland_checkBox.Checked = this.leerPlzUndLand;
      freitext_checkBox.Checked = this.leerFreitext;
      schadstoff_checkBox.Checked = this.leerSchadstoff;
      umweltplakette_checkBox.Checked = this.leerUmweltplakette;
      hauptuntersuchung_checkBox.Checked = this.leerHauptuntersuchung;
      conditionUseageCheckBox.Checked = this.IgnoreMissingConditionUsage;

      // Needed because the per-box handlers only run when a value changes, so without this call
      // the master box could stay stale when no checkbox changed during Load.
      this.SetAlleIgnorierenCheck();
    }


    void SetAlleIgnorierenCheck()
    {
      // The handler is detached while the master box is set, so this recompute cannot fire
      // OnAlleIgnorierenCheckBoxCheckedChanged; otherwise clearing one field while all sixteen are
      // set would turn the master box off and its handler would clear all the other fields too.
      alle_ignorieren_checkBox.CheckedChanged -= this.OnAlleIgnorierenCheckBoxCheckedChanged;
      // The master box is checked only when all sixteen properties are true; with fifteen true and
      // one false it is unchecked.
      if (this.leerAnzahlDerTueren
          && this.leerErstzulassung
          && this.leerFarbe
          && this.leerGetriebeart
          && this.leerHubraum
          && this.leerKategorie
          && this.leerKilometerstand
          && this.leerKlima
          && this.leerKw
          && this.leerPlzUndLand
          && this.leerPreis
          && this.leerFreitext
          && this.leerSchadstoff
          && this.leerUmweltplakette
          && this.leerHauptuntersuchung
          && this.IgnoreMissingConditionUsage
         )
      {
        alle_ignorieren_checkBox.Checked = true;
      }
      else
      {
        alle_ignorieren_checkBox.Checked = false;
      }
      alle_ignorieren_checkBox.CheckedChanged += this.OnAlleIgnorierenCheckBoxCheckedChanged;
    }


    /// <summary>
    /// Every per-field handler below follows the same two steps: store the checkbox state in its
    /// property, then recompute the master box.
    /// </summary>
    void OnAnzahldertuerenCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerAnzahlDerTueren = anzahldertueren_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnPreisCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerPreis = preis_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnErstzulassungCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerErstzulassung = erstzulassung_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnKilometerstandCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerKilometerstand = kilometerstand_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnLeistungCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerKw = kw_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnConditionUseageCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.IgnoreMissingConditionUsage = conditionUseageCheckBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnAusserfarbeCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerFarbe = farbe_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnLandCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerPlzUndLand = plzland_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnKategorieCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerKategorie = kategorie_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnHubraumCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerHubraum = hubraum_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnKlimaCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerKlima = klima_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnGetriebeartCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerGetriebeart = getriebeart_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnFreitextCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerFreitext = freitext_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnSchadstoffCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerSchadstoff = schadstoff_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnUmweltplaketteCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerUmweltplakette = umweltplakette_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    void OnHauptuntersuchungCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      this.leerHauptuntersuchung = hauptuntersuchung_checkBox.Checked;

      this.SetAlleIgnorierenCheck();
    }


    /// <summary>
    /// Runs only for master-box changes made outside SetAlleIgnorierenCheck, which detaches it.
    /// Each box set here that changes value runs its own handler, which stores the property and
    /// recomputes the master. Example: with all sixteen false, checking the master sets the first
    /// box, the recompute finds fifteen still false and unchecks the master silently, the remaining
    /// assignments still run in this branch, and the box that makes all sixteen true checks the
    /// master again.
    /// </summary>
    void OnAlleIgnorierenCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      if (alle_ignorieren_checkBox.Checked)
      {
        this.anzahldertueren_checkBox.Checked = true;
        this.preis_checkBox.Checked = true;
        this.erstzulassung_checkBox.Checked = true;
        this.getriebeart_checkBox.Checked = true;
        this.hubraum_checkBox.Checked = true;
        this.kilometerstand_checkBox.Checked = true;
        this.klima_checkBox.Checked = true;
        this.kategorie_checkBox.Checked = true;
        this.kw_checkBox.Checked = true;
        this.farbe_checkBox.Checked = true;
        this.plzland_checkBox.Checked = true;
        this.freitext_checkBox.Checked = true;
        this.schadstoff_checkBox.Checked = true;
        this.umweltplakette_checkBox.Checked = true;
        this.hauptuntersuchung_checkBox.Checked = true;
        this.conditionUseageCheckBox.Checked = true;
      }
      else
      {
        // Unchecking the master clears every field, even fields that were checked before the
        // master was turned on.
        this.anzahldertueren_checkBox.Checked = false;
        this.preis_checkBox.Checked = false;
        this.erstzulassung_checkBox.Checked = false;
        this.getriebeart_checkBox.Checked = false;
        this.hubraum_checkBox.Checked = false;
        this.kilometerstand_checkBox.Checked = false;
        this.klima_checkBox.Checked = false;
        this.kategorie_checkBox.Checked = false;
        this.kw_checkBox.Checked = false;
        this.farbe_checkBox.Checked = false;
        this.plzland_checkBox.Checked = false;
        this.freitext_checkBox.Checked = false;
        this.schadstoff_checkBox.Checked = false;
        this.umweltplakette_checkBox.Checked = false;
        this.hauptuntersuchung_checkBox.Checked = false;
        this.conditionUseageCheckBox.Checked = false;
      }
    }
  }
}
