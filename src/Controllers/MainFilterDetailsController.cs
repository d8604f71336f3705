/*
 * Shows the settings of one vehicle search filter as a grid of labels and readable German texts
 * inside a FilterDetailsUserControl. The constructor docks the grid and hooks a cell-painting
 * handler plus an optional mouse-move handler. Initialize must run next, because it creates the
 * one-row table whose column names are the labels and the object array whose slots hold the texts.
 * UpdateView fills that array slot by slot from a FilterContainer in column order, loads it as the
 * table's single row, and binds a transposed copy so each label becomes a grid row. The painting
 * code draws labels from the column names and values straight from the shared array, so the column
 * list, the array size and the slot order must stay in step; Dispose unhooks the handlers and
 * disposes the grid and the control.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VO;
using Carbon.Helpers;
using Carbon.UserControls;
using Carbon.Views.Fonts;
using Carbon.Storage.Repositories;
using Carbon.Logger;
using Carbon.Controllers;
using Carbon.Enums;
using Carbon.DataModel;
using Carbon.Views;
using Features.DataModels;
using MobileLookupData.Enums;
using System.Collections.Generic;
using System.Linq;
using Carbon;

namespace Carbon.Controllers
{
    /// <summary>
    /// Initialize, UpdateView, Dispose, HookEvents and PaintGridViewCell are virtual; an override
    /// of any one must keep the column and slot order that the others rely on.
    /// </summary>
    public class MainFilterDetailsController
    {
        #region Protected or Public Properties

        /// <summary>
        /// Optional handler from the owner; when it is null, no mouse-move subscription is made in
        /// HookEvents or removed in Dispose.
        /// </summary>
        protected readonly MouseEventHandler mouseMoveEventHandler;

        /// <summary>
        /// The hosted control; this controller docks, binds and paints its grid and finally
        /// disposes both the grid and the control.
        /// </summary>
        protected readonly FilterDetailsUserControl view;

        /// <summary>
        /// Holds exactly one row after Initialize or UpdateView; its column names, each with a
        /// leading space, are the labels that PaintGridViewCell draws in the row headers.
        /// </summary>
        protected DataTable dataTable_FilterDetails;

        /// <summary>
        /// One slot per label in column order: 28 with the automatic phone call plugin and 27
        /// without. UpdateView overwrites it in place and PaintGridViewCell reads it directly, so
        /// slot i is the value shown beside label i.
        /// </summary>
        protected object[] dt_FilterDetails_Row;

        #endregion

        #region Constructors

        /// <summary>
        /// HookEvents is virtual and called here, so an override runs before the body of a derived
        /// constructor has set any fields of its own.
        /// </summary>
        public MainFilterDetailsController(FilterDetailsUserControl view, MouseEventHandler mouseMoveEventHandler = null)
        {
            this.view = view;
            this.mouseMoveEventHandler = mouseMoveEventHandler;

            // The grid fills the control and the control fills its parent, so the column sizing in
            // UpdateView measures against the full available width.
            this.view.dataGridView_Filterdetails.Dock = DockStyle.Fill;
            this.view.Dock = DockStyle.Fill;

            HookEvents();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before UpdateView and before any painting, since both use the table and the
        /// array created here.
        /// </summary>
        public virtual void Initialize()
        {
            // The labels are column names rather than data, so they survive the Clear in
            // UpdateView and can be read by index from PaintGridViewCell.
            dataTable_FilterDetails = new DataTable("Filterdetails_original");
            dataTable_FilterDetails.Columns.Add(" Filtername");
            dataTable_FilterDetails.Columns.Add(" Börsen");
            // The same flag decides the array size below and the extra slot in UpdateView; all
            // three checks must agree, or every slot after the exchanges shifts one label away.
            if (VO.Classes.PluginManager.HasAutomaticPhoneCall)
            {
                dataTable_FilterDetails.Columns.Add(" Autom. Wahl");
            }

            dataTable_FilterDetails.Columns.Add(" Marke");
            dataTable_FilterDetails.Columns.Add(" Modell");
            dataTable_FilterDetails.Columns.Add(" Modellausschluss");
            dataTable_FilterDetails.Columns.Add(" Kategorie");
            dataTable_FilterDetails.Columns.Add(" Preis");
            dataTable_FilterDetails.Columns.Add(" Erstzulassung");
            dataTable_FilterDetails.Columns.Add(" Kilometer");
            dataTable_FilterDetails.Columns.Add(" Hubraum");
            dataTable_FilterDetails.Columns.Add(" kW");
            dataTable_FilterDetails.Columns.Add(" Anbieter");
            dataTable_FilterDetails.Columns.Add(" Nur neue Inserate");
            dataTable_FilterDetails.Columns.Add(" Klimatisierung");
            dataTable_FilterDetails.Columns.Add(" Kraftstoffart");
            dataTable_FilterDetails.Columns.Add(" Schadstoffklasse");
            dataTable_FilterDetails.Columns.Add(" Umweltplakette");
            dataTable_FilterDetails.Columns.Add(" Getriebeart");
            dataTable_FilterDetails.Columns.Add(" Fahrzeugart");
            dataTable_FilterDetails.Columns.Add(" Unfall/Beschädigt");
            dataTable_FilterDetails.Columns.Add(" Fahrzeugfarbe");
            dataTable_FilterDetails.Columns.Add(" Standort");
            dataTable_FilterDetails.Columns.Add(" Ausstattung");
            dataTable_FilterDetails.Columns.Add(" Volltextsuche");
            dataTable_FilterDetails.Columns.Add(" Leerwerte ign.");
            dataTable_FilterDetails.Columns.Add(" e-Mail Benachr.");
            dataTable_FilterDetails.Columns.Add(" Händlerfilter");
            if (VO.Classes.PluginManager.HasAutomaticPhoneCall)
            {
                // Sized to the column count: the 27 standard labels, plus one for the automatic
                // dial column.
                dt_FilterDetails_Row = new object[28];
            }
            else
            {
                dt_FilterDetails_Row = new object[27];
            }

            // Empty strings instead of nulls give a blank detail list before any filter is chosen,
            // and let PaintGridViewCell call ToString on every slot.
            for (int i1 = 0; i1 < dt_FilterDetails_Row.Length; i1++)
            {
                dt_FilterDetails_Row[i1] = "";
            }

            // With acceptChanges true the new row is marked unchanged; the table has no primary
            // key, so the row is appended as its only row.
            dataTable_FilterDetails.LoadDataRow(dt_FilterDetails_Row, true);

            // Transponiere dieses datatable einmal

            // Datatable Object zum umbiegen

            DataTable dataTable_FilterDetails_reflected = new DataTable("Filterdetails_reflected");

            // Zeilen als Spaltenobjekte bestimmen

            for (int i2 = 0; i2 < dataTable_FilterDetails.Rows.Count; i2++)
            {
                // With one source row this yields a single column named "0".
                dataTable_FilterDetails_reflected.Columns.Add(i2.ToString());
            }

            // Spalte durchgehen
            for (int i3 = 0; i3 < dataTable_FilterDetails.Columns.Count; i3++)
            {
                // Each original column becomes one row, so the grid shows one label per row with
                // its value in column 0.
                DataRow row = dataTable_FilterDetails_reflected.NewRow();

                // Zeile durchgehen
                for (int i4 = 0; i4 < dataTable_FilterDetails.Rows.Count; i4++)
                {
                    row[i4] = dataTable_FilterDetails.Rows[i4][i3];
                }
                dataTable_FilterDetails_reflected.Rows.Add(row);
            }

            view.dataGridView_Filterdetails.DataSource = dataTable_FilterDetails_reflected;
        }

        public virtual void Dispose()
        {
            if (mouseMoveEventHandler != null)
            {
                view.dataGridView_Filterdetails.MouseMove -= mouseMoveEventHandler;
            }

            view.dataGridView_Filterdetails.CellPainting -= OnFilterDetailsDataGridViewCellPainting;
            view.dataGridView_Filterdetails.Rows.Clear();
            view.dataGridView_Filterdetails.Dispose();
            view.dataGridView_Filterdetails = null;
            view.Dispose();
        }

        /// <summary>
        /// Rebuilds every text from filterContainer into the shared array, then binds a fresh
        /// transposed table. The array keeps its Initialize size, so each section below must write
        /// exactly one slot, in the column order from Initialize.
        /// </summary>
        public virtual void UpdateView(FilterContainer filterContainer)
        {
            // Captured first because the grid is rebound below; a value of 0 or less leaves the
            // position alone.
            int displayedScollingRow = view.dataGridView_Filterdetails.FirstDisplayedScrollingRowIndex;

            // Daten aktualisieren

            DataTable dataTable_FilterDetails_reflected = new DataTable("Filterdetails_reflected");
            // Index into dt_FilterDetails_Row; each section writes its slot and advances the
            // index.
            int row = 0;

            // Zuerst Daten entfernen !
            this.dataTable_FilterDetails.Clear();

            // Filtername
            dt_FilterDetails_Row[row] = filterContainer.Filtername;
            row++;

            // Börse
            string filterstring = string.Empty;

            // Each selected exchange adds its name and a separator; two chosen exchanges give "A,
            // B, ", which the trim turns into "A, B", and none selected leaves an empty text.
            if (filterContainer.doFilterAutoscout)
            {
                filterstring += EnumExtentions.GetString(VehicleMarket.Autoscout24) + ", ";
            }
            if (filterContainer.doFilterMobile)
            {
                filterstring += EnumExtentions.GetString(VehicleMarket.Mobile) + ", ";
            }
            // The classifieds exchange counts only when its plugin is also present.
            if (filterContainer.doFilterEbayKleinanzeigen && VO.Classes.PluginManager.HasEbayKleinanzeigen)
            {
                filterstring += EnumExtentions.GetString(VehicleMarket.EbayKleinanzeigen) + ", ";
            }
            filterstring = filterstring.TrimEnd(new char[] { ',', ' ' });

            dt_FilterDetails_Row[row] = filterstring;
            row++;

            // This slot exists only with the phone-call plugin, matching the extra column added in
            // Initialize.
            if (VO.Classes.PluginManager.HasAutomaticPhoneCall)
            {
                // Automatische Wahl ------------------------------------------------------------------------------------------
                if (filterContainer.AutomatischeWahlAktiviert)
                {
                    dt_FilterDetails_Row[row] = "Aktiviert";
                    row++;
                }
                else
                {
                    dt_FilterDetails_Row[row] = "Deaktiviert";
                    row++;
                }
            }
            // Marke_Name
            dt_FilterDetails_Row[row] = filterContainer.Make;
            row++;

            // Modell_Name
            string modelfiltertext = filterContainer.Models;
            // An empty model list means no restriction and is shown as such.
            if (modelfiltertext == "")
            {
                modelfiltertext = "Alle Modelle";
            }

            dt_FilterDetails_Row[row] = modelfiltertext;
            row++;

            // Modellausschluss
            dt_FilterDetails_Row[row] = filterContainer.modellausschluss;
            row++;

            // Kategorie
            if (filterContainer.Kategorien == "")
            {
                dt_FilterDetails_Row[row] = "Alle Kategorien";
            }
            else
            {
                // Non-empty categories are formatted by DisplayHelper from the FilterCategories
                // collection.
                dt_FilterDetails_Row[row] = DisplayHelper.GetFilterCategoriesForFilterDetails(filterContainer.FilterCategories);
            }

            row++;

            // Preis
            string pricefiltertext = "";

            // -1 marks an unset bound, so 0 is still shown. Under a German culture, PriceMin 5000
            // and PriceMax 10000 give "ab 5.000 € - bis 10.000 €"; PriceMax alone gives "bis
            // 10.000 €".
            if (filterContainer.PriceMin > -1)
            {
                pricefiltertext = "ab " + filterContainer.PriceMin.ToString("N0") + " €";
            }
            if (pricefiltertext == "")
            {
                if (filterContainer.PriceMax > -1)
                {
                    pricefiltertext = "bis " + filterContainer.PriceMax.ToString("N0") + " €";
                }
            }
            else
            {
                if (filterContainer.PriceMax > -1)
                {
                    pricefiltertext = pricefiltertext + " - bis " + filterContainer.PriceMax.ToString("N0") + " €";
                }
            }

            // The suffixes are added only when a bound exists; dealer price "if possible" wins
            // over "only" when both flags are set.
            if (pricefiltertext != "")
            {
                if (filterContainer.brutto)
                {
                    pricefiltertext = pricefiltertext + " (Brutto)";
                }
                else
                {
                    pricefiltertext = pricefiltertext + " (Netto)";
                }
                if (filterContainer.filterdealerpriceifpossible)
                {
                    pricefiltertext = pricefiltertext + " (zuerst Händlerpreis)";
                }
                else if (filterContainer.filterdealerpriceonly)
                {
                    pricefiltertext = pricefiltertext + " (nur Händlerpreis)";
                }
            }

            dt_FilterDetails_Row[row] = pricefiltertext;
            row++;


            // Erstzulassung
            string ezfiltertext = "";

            string ezvon = "";
            // Month and year combine as "ab MM/YYYY", and a year alone gives "ab YYYY".
            if (filterContainer.Ezmonatvon != "")
            {
                ezvon = "ab " + filterContainer.Ezmonatvon;
            }
            if (filterContainer.Ezjahrvon != "")
            {
                if (ezvon == "")
                {
                    ezvon = "ab " + filterContainer.Ezjahrvon;
                }
                else
                {
                    ezvon = ezvon + "/" + filterContainer.Ezjahrvon;
                }
            }
            // "ab " plus a two-character value is five characters long, so a lone month such as
            // "03" becomes "ab 03/"; a month followed by a year is longer and is left as it is.
            if (ezvon.Length == 5)
            {
                ezvon = ezvon + "/";
            }

            string ezbis = "";
            if (filterContainer.Ezmonatbis != "")
            {
                ezbis = "bis " + filterContainer.Ezmonatbis;
            }
            if (filterContainer.Ezjahrbis != "")
            {
                if (ezbis == "")
                {
                    ezbis = "bis " + filterContainer.Ezjahrbis;
                }
                else
                {
                    ezbis = ezbis + "/" + filterContainer.Ezjahrbis;
                }
            }
            // The same rule applies to "bis ", which is one character longer, hence six.
            if (ezbis.Length == 6)
            {
                ezbis = ezbis + "/";
            }

            // Both ends join with " - ", as in "ab 03/2015 - bis 12/2019"; a single end stands
            // alone.
            if (ezvon != "" && ezbis == "")
            {
                ezfiltertext = ezvon;
            }
            if (ezbis != "" && ezvon == "")
            {
                ezfiltertext = ezbis;
            }

            if (ezvon != "" && ezbis != "")
            {
                ezfiltertext = ezvon + " - " + ezbis;
            }

            // The relative age limits appear only when no absolute dates exist. Eznichtaelterals 6
            // with Eznichtjuengerals 3 gives "Nicht älter als 6 Monate und nicht jünger als 3
            // Monate"; a value of 1 uses the singular "Monat".
            if (String.IsNullOrEmpty(ezfiltertext))
            {
                ezfiltertext = "";

                if (filterContainer.Eznichtaelterals > -1)
                {
                    if (filterContainer.Eznichtaelterals == 1)
                    {
                        ezfiltertext = "Nicht älter als 1 Monat";
                    }
                    else
                    {
                        ezfiltertext = "Nicht älter als " + filterContainer.Eznichtaelterals.ToString() + " Monate";
                    }
                }

                if (filterContainer.Eznichtjuengerals > -1)
                {
                    if (filterContainer.Eznichtjuengerals == 1)
                    {
                        if (String.IsNullOrEmpty(ezfiltertext))
                        {
                            ezfiltertext = "Nicht jünger als 1 Monat";
                        }
                        else
                        {
                            ezfiltertext = ezfiltertext + " und nicht jünger als 1 Monat";
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(ezfiltertext))
                        {
                            ezfiltertext = "Nicht jünger als " + filterContainer.Eznichtjuengerals.ToString() + " Monate";
                        }
                        else
                        {
                            ezfiltertext = ezfiltertext + " und nicht jünger als " + filterContainer.Eznichtjuengerals.ToString() + " Monate";
                        }
                    }
                }
            }


            dt_FilterDetails_Row[row] = ezfiltertext;
            row++;

            // Kilometer
            string mileagefiltertext = "";

            // Mileage follows the same unset -1 and range pattern as the price, with km and no
            // suffixes.
            if (filterContainer.MileageMin > -1)
            {
                mileagefiltertext = "ab " + filterContainer.MileageMin.ToString("N0") + " km";
            }
            if (mileagefiltertext == "")
            {
                if (filterContainer.MileageMax > -1)
                {
                    mileagefiltertext = "bis " + filterContainer.MileageMax.ToString("N0") + " km";
                }
            }
            else
            {
                if (filterContainer.MileageMax > -1)
                {
                    mileagefiltertext = mileagefiltertext + " - bis " + filterContainer.MileageMax.ToString("N0") + " km";
                }
            }

            dt_FilterDetails_Row[row] = mileagefiltertext;
            row++;

            // Hubraum
            string cylindersfiltertext = "";

            // Displacement follows the same pattern, with ccm.
            if (filterContainer.Hubraumvon > -1)
            {
                cylindersfiltertext = "ab " + filterContainer.Hubraumvon.ToString("N0") + " ccm";
            }

            if (cylindersfiltertext == "")
            {
                if (filterContainer.Hubraumbis > -1)
                {
                    cylindersfiltertext = "bis " + filterContainer.Hubraumbis.ToString("N0") + " ccm";
                }
            }
            else
            {
                if (filterContainer.Hubraumbis > -1)
                {
                    cylindersfiltertext = cylindersfiltertext + " - bis " + filterContainer.Hubraumbis.ToString("N0") + " ccm";
                }
            }

            dt_FilterDetails_Row[row] = cylindersfiltertext;
            row++;

            // kW
            string kwfiltertext = "";

            // Power follows the same pattern, with kW.
            if (filterContainer.kwvon > -1)
            {
                kwfiltertext = "ab " + filterContainer.kwvon.ToString("N0") + " kW";
            }
            if (kwfiltertext == "")
            {
                if (filterContainer.kwbis > -1)
                {
                    kwfiltertext = "bis " + filterContainer.kwbis.ToString("N0") + " kW";
                }
            }
            else
            {
                if (filterContainer.kwbis > -1)
                {
                    kwfiltertext = kwfiltertext + " - bis " + filterContainer.kwbis.ToString("N0") + " kW";
                }
            }
            dt_FilterDetails_Row[row] = kwfiltertext;
            row++;

            // Anbieter
            dt_FilterDetails_Row[row] = filterContainer.GetSellerTypesString();
            row++;

            // "ist Neu"-filter
            dt_FilterDetails_Row[row] = (filterContainer.IsOnlyNew ? "Ja" : "Nein");
            row++;

            // Klimatisierung
            dt_FilterDetails_Row[row] = GetJoindStringFromFeature(filterContainer, MobileLookupEnum.Climatisations);
            // Each single-category row from here on joins the display names stored under one
            // lookup category.
            row++;


            // Kraftstoffart
            dt_FilterDetails_Row[row] = GetJoindStringFromFeature(filterContainer, MobileLookupEnum.Fuels);
            row++;

            // Schadstoffklasse
            dt_FilterDetails_Row[row] = GetJoindStringFromFeature(filterContainer, MobileLookupEnum.EmissionClasses);
            row++;

            // Umweltplakette
            dt_FilterDetails_Row[row] = GetJoindStringFromFeature(filterContainer, MobileLookupEnum.EmissionStickers);
            row++;

            // Getriebeart
            dt_FilterDetails_Row[row] = GetJoindStringFromFeature(filterContainer, MobileLookupEnum.Gears);
            row++;

            // Fahrzeugart
            dt_FilterDetails_Row[row] = GetJoindStringFromFeature(filterContainer, MobileLookupEnum.Conditions);
            row++;

            // Unfallfahrzeug
            dt_FilterDetails_Row[row] = filterContainer.unfallfahrzeug;
            row++;

            // Fahrzeugfarbe
            string colorfiltertext = "";

            // Both branches store the same text as farbe; metallic only appends a suffix.
            if (filterContainer.farbe != "beliebig")
            {
                colorfiltertext = filterContainer.farbe;
            }
            else
            {
                colorfiltertext = "beliebig";
            }
            if (filterContainer.metallic == true)
            {
                colorfiltertext = colorfiltertext + " - metallic";
            }

            dt_FilterDetails_Row[row] = colorfiltertext;
            row++;


            // Standort
            string locationfiltertext = "";

            // With a radius, the comma-separated entry is split: each five-character part is
            // treated as a postal code and gets the radius, and any other part is treated as a
            // place name. For example, "12345, Berlin" with umkreis "50" gives "PLZ 12345 im
            // Umkreis von 50 km, Berlin".
            if (filterContainer.postleitzahlen != "")
            {
                if (filterContainer.umkreis != "kein Umkreis")
                {
                    locationfiltertext = "PLZ ";

                    string[] plz = filterContainer.postleitzahlen.Split(',');
                    for (int x = 0; x < plz.Length; x++)
                    {
                        string locationPart = plz[x].Trim();
                        if (locationPart.Length == 5)
                        {
                            //Postleizahl
                            locationfiltertext = locationfiltertext + locationPart + " im Umkreis von " + filterContainer.umkreis + " km, ";
                        }
                        else
                        {
                            //Städtename
                            locationfiltertext = locationfiltertext + locationPart + ", ";
                        }
                    }
                    locationfiltertext = locationfiltertext.TrimEnd(new char[] { ' ', ',' });
                }
                else
                {
                    // Without a radius, the raw entry is shown unchanged after "PLZ ".
                    locationfiltertext = "PLZ " + filterContainer.postleitzahlen;
                }
            }
            else
            {
                locationfiltertext = "Alle PLZ";
            }

            // Both branches append the country part, so an empty filter reads "Alle PLZ in allen
            // Ländern".
            if (filterContainer.land.Contains("Alle Länder"))
            {
                locationfiltertext = locationfiltertext + " in allen Ländern";
            }
            else
            {
                locationfiltertext = locationfiltertext + " in " + String.Join(", ", filterContainer.land.ToArray());
            }

            dt_FilterDetails_Row[row] = locationfiltertext;
            row++;
            // Ausstattung
            List<MobileLookupEnum> ausstattungPropertiesToGet = new List<MobileLookupEnum>();
            // Equipment covers these 16 lookup categories; categories shown in their own rows,
            // such as fuels or gears, are not in this list.
            ausstattungPropertiesToGet.Add(MobileLookupEnum.Airbags);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.Batteries);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.BendingLightsTypes);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.BreakdownServices);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.DaytimeRunningLamps);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.DrivingCabs);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.Features);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.HeadlightTypes);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.HydraulicInstallations);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.InteriorTypes);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.ParkingAssistants);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.RadioTypes);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.SlidingDoorTypes);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.SpeedControls);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.TrailerCouplingTypes);
            ausstattungPropertiesToGet.Add(MobileLookupEnum.WheelFormulas);

            Dictionary<MobileLookupEnum, List<FeatureWrapper>> foundFeaturesByMobileFeatureId = new Dictionary<MobileLookupEnum, List<FeatureWrapper>>();

            List<string> toDisplay = new List<string>();

            foreach (MobileLookupEnum featureToGet in ausstattungPropertiesToGet)
            {
                // Narrows the feature map to the current category. Add throws on a repeated key,
                // so the list above must hold distinct values.
                Dictionary<MobileLookupEnum, List<FeatureWrapper>> tmp = filterContainer.Features.Where(x => x.Key.Equals(featureToGet)).ToDictionary(t => t.Key, t => t.Value);
                foreach (KeyValuePair<MobileLookupEnum, List<FeatureWrapper>> itm in tmp)
                {
                    foundFeaturesByMobileFeatureId.Add(itm.Key, itm.Value);
                }
            }

            foreach (var itm in foundFeaturesByMobileFeatureId)
            {
                foreach (FeatureWrapper featureVODetail in itm.Value)
                {
                    // Empty display names are skipped here, which GetJoindStringFromFeature does
                    // not do.
                    if (!String.IsNullOrEmpty(featureVODetail.DisplayName))
                    {
                        toDisplay.Add(featureVODetail.DisplayName);
                    }
                }
            }

            if (toDisplay.Count > 0)
            {
                // The names are sorted alphabetically across all categories, so the shown text is
                // not grouped by category.
                toDisplay.Sort();
            }

            dt_FilterDetails_Row[row] = String.Join(", ", toDisplay.ToArray());
            row++;

            // Volltextsuche-Filter
            string volltextFilter = "";

            // Each item renders as search type, include mode, quoted content and connector, for
            // example Freitext soll enthalten "Leder" UND Ausstattung soll nicht enthalten
            // "Anhänger" ODER. Unknown enum values fall back to Freitext, soll enthalten and UND.
            if (filterContainer.VolltextItemList.Count > 0)
            {
                for (int i = 0; i < filterContainer.VolltextItemList.Count; i++)
                {
                    switch (filterContainer.VolltextItemList[i].SearchType)
                    {
                        case SearchType.FreeText:
                            volltextFilter += "Freitext ";
                            break;

                        case SearchType.Features:
                            volltextFilter += "Ausstattung ";
                            break;

                        case SearchType.FreeTextOrFeatures:
                            volltextFilter += "Freitext oder Ausstattung ";
                            break;

                        default:
                            volltextFilter += "Freitext ";
                            break;
                    }
                    switch (filterContainer.VolltextItemList[i].IncludeType)
                    {
                        case IncludeType.Include:
                            volltextFilter += "soll enthalten ";
                            break;

                        case IncludeType.Exclude:
                            volltextFilter += "soll nicht enthalten ";
                            break;

                        default:
                            volltextFilter += "soll enthalten ";
                            break;
                    }
                    volltextFilter += "\"" + filterContainer.VolltextItemList[i].Content + "\" ";
                    switch (filterContainer.VolltextItemList[i].AndOrType)
                    {
                        case AndOrType.And:
                            volltextFilter += "UND ";
                            break;

                        case AndOrType.Or:
                            volltextFilter += "ODER ";
                            break;

                        default:
                            volltextFilter += "UND ";
                            break;
                    }
                }
                // Every item ends in a connector plus a space, so the last connector is cut: 5
                // characters for " UND " and 6 for " ODER ".
                if (volltextFilter.EndsWith(" UND "))
                {
                    volltextFilter = volltextFilter.Substring(0, volltextFilter.Length - 5);
                }
                if (volltextFilter.EndsWith(" ODER "))
                {
                    volltextFilter = volltextFilter.Substring(0, volltextFilter.Length - 6);
                }
            }

            dt_FilterDetails_Row[row] = volltextFilter;
            row++;

            // Leerwertfilter
            string leerWertFilter = "";

            // Each ignored empty-value field adds its name and a separator, and the trailing
            // separator is trimmed when the slot is written.
            if (filterContainer.ignoreLeerErstzulassung == true)
            {
                leerWertFilter += "Erstzulassung/Baujahr, ";
            }
            if (filterContainer.ignoreLeerFarbe == true)
            {
                leerWertFilter += "Farbe, ";
            }
            if (filterContainer.ignoreLeerGetriebe == true)
            {
                leerWertFilter += "Getriebe, ";
            }
            if (filterContainer.ignoreLeerHubraum == true)
            {
                leerWertFilter += "Hubraum, ";
            }
            if (filterContainer.ignoreLeerKategorie == true)
            {
                leerWertFilter += "Kategorie, ";
            }
            if (filterContainer.ignoreLeerKilometerstand == true)
            {
                leerWertFilter += "Kilometerstand, ";
            }
            if (filterContainer.ignoreLeerKlima == true)
            {
                leerWertFilter += "Klima, ";
            }
            if (filterContainer.ignoreLeerKw == true)
            {
                leerWertFilter += "kW, ";
            }
            if (filterContainer.ignoreLeerPlzUndLand == true)
            {
                leerWertFilter += "PLZ und Land, ";
            }
            if (filterContainer.ignoreLeerPreis == true)
            {
                leerWertFilter += "Preis, ";
            }
            if (filterContainer.ignoreLeerSchadstoff == true)
            {
                leerWertFilter += "Schadstoffklasse, ";
            }
            if (filterContainer.ignoreLeerUmweltplakette == true)
            {
                leerWertFilter += "Umweltplakette, ";
            }

            dt_FilterDetails_Row[row] = leerWertFilter.TrimEnd(new char[] { ' ', ',' });
            row++;

            // E-Mail Benachrichtigungen
            if (filterContainer.sendMailNotification == true)
            {
                dt_FilterDetails_Row[row] = "Ja";
                row++;
            }
            else
            {
                dt_FilterDetails_Row[row] = "Nein";
                row++;
            }

            // The last slot holds the seller filter description, or stays empty when no seller
            // filter is set.
            if (filterContainer.HasSellerFilter())
            {
                dt_FilterDetails_Row[row] = DisplayHelper.GetSellerFilterDescription(filterContainer.Seller);
                row++;
            }
            else
            {
                dt_FilterDetails_Row[row] = "";
            }

            // The table was cleared above, so this adds its single row again with the updated
            // values.
            dataTable_FilterDetails.LoadDataRow(dt_FilterDetails_Row, true);

            // Transponiere die Spalten nun in reihen und fuege diese dem view hinzu

            for (int i1 = 0; i1 < dataTable_FilterDetails.Rows.Count; i1++)
            {
                // One source row gives one grid column named "0"; the transposition then proceeds
                // as in Initialize.
                dataTable_FilterDetails_reflected.Columns.Add(i1.ToString());
            }

            // Spalte durchgehen
            for (int i3 = 0; i3 < dataTable_FilterDetails.Columns.Count; i3++)
            {
                DataRow dataRow = dataTable_FilterDetails_reflected.NewRow();

                // Zeile durchgehen
                for (int i4 = 0; i4 < dataTable_FilterDetails.Rows.Count; i4++)
                {
                    dataRow[i4] = dataTable_FilterDetails.Rows[i4][i3];
                }
                dataTable_FilterDetails_reflected.Rows.Add(dataRow);
            }

            try
            {
                // The whole grid content is replaced by binding the new table, and layout is
                // suspended while column 0's width mode is switched back and forth.
                view.dataGridView_Filterdetails.DataSource = dataTable_FilterDetails_reflected;

                view.dataGridView_Filterdetails.SuspendLayout();
                // Fill is set first only to read the width the column would take from the free
                // space. AllCells then sizes it to its widest content, and Fill comes back if that
                // is narrower, so the column is never narrower than the visible area but can grow
                // past it for long values.
                view.dataGridView_Filterdetails.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                int sizeoffirstcolumn = view.dataGridView_Filterdetails.Columns[0].Width;
                view.dataGridView_Filterdetails.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                if ((view.dataGridView_Filterdetails.Columns[0].Width < sizeoffirstcolumn))
                {
                    view.dataGridView_Filterdetails.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                view.dataGridView_Filterdetails.ResumeLayout();
                // The new binding starts at the top; the rows shown before are scrolled back to.
                if (displayedScollingRow > 0)
                {
                    view.dataGridView_Filterdetails.FirstDisplayedScrollingRowIndex = displayedScollingRow;
                }
            }
            catch (Exception e)
            {
                // Any exception from binding, sizing or scrolling is logged with its message and
                // not rethrown, so UpdateView returns normally.
                ErrorLogging.GetInstance().WriteLogException("MainForm:OnListViewFilterItemSelectionChanged_dataGrid", "", e.Message);
            }
        }

        #endregion

        #region Protected or Private Methods

        /// <summary>
        /// Joins the display names under the first entry for category with ", ". When nothing
        /// matches, FirstOrDefault yields the default pair, which the comparison with default
        /// detects, and the result is an empty string.
        /// </summary>
        private string GetJoindStringFromFeature(FilterContainer filterContainer, MobileLookupEnum category)
        {
            List<string> toRet = new List<string>();

            KeyValuePair<MobileLookupEnum, List<FeatureWrapper>> foundPairs = filterContainer.Features.FirstOrDefault(x => x.Key.Equals(category));

            if (!(foundPairs.Equals(default(KeyValuePair<MobileLookupEnum, List<FeatureWrapper>>))))
            {
                foreach (FeatureWrapper featurewrapper in foundPairs.Value)
                {
                    toRet.Add(featurewrapper.DisplayName);
                }
            }

            return String.Join(", ", toRet.ToArray());
        }

        /// <summary>
        /// Every subscription made here is removed again in Dispose, and the mouse handler only
        /// when one was given.
        /// </summary>
        protected virtual void HookEvents()
        {
            if (mouseMoveEventHandler != null)
            {
                view.dataGridView_Filterdetails.MouseMove += mouseMoveEventHandler;
            }

            view.dataGridView_Filterdetails.CellPainting += OnFilterDetailsDataGridViewCellPainting;
        }

        protected virtual void PaintGridViewCell(DataGridViewCellPaintingEventArgs e)
        {
            // Fetched at the start of every paint event, whichever cell it is for.
            System.Drawing.Font font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);

            //Row Header
            if (e.ColumnIndex == -1 && e.RowIndex >= 0)
            {
                // Row headers (ColumnIndex -1) show the label. Grid row i came from original
                // column i, so that column's name is the matching label, leading space included.
                StringFormat sformat = new StringFormat();
                sformat.Alignment = StringAlignment.Near;
                sformat.LineAlignment = StringAlignment.Center;
                e.PaintBackground(e.ClipBounds, true);
                e.Graphics.DrawString(dataTable_FilterDetails.Columns[e.RowIndex].ColumnName, font, Brushes.Black, e.CellBounds, sformat);
                e.Handled = true;
            }

            //Column 1
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                // Value cells draw from dt_FilterDetails_Row rather than from the bound cell
                // value; the slot index equals the grid row index.
                StringFormat sformat = new StringFormat();
                sformat.Alignment = StringAlignment.Near;
                sformat.LineAlignment = StringAlignment.Center;
                e.PaintBackground(e.ClipBounds, true);
                String valueToDisplay = dt_FilterDetails_Row[e.RowIndex].ToString();

                //Substring if too long!
                if (!String.IsNullOrEmpty(valueToDisplay) && valueToDisplay.Count() > 1000)
                {
                    // Texts over 1000 characters are cut to their first 1000 characters plus
                    // "...", so a 1500-character equipment list shows 1000 characters and the
                    // dots.
                    valueToDisplay = valueToDisplay.Substring(0, 1000) + "...";
                }

                e.Graphics.DrawString(valueToDisplay, font, Brushes.Black, e.CellBounds, sformat);
                // Handled suppresses the default painting for this cell; the column header row and
                // any other column keep the default drawing.
                e.Handled = true;
            }
        }

        #endregion

        #region Property EventHandlers

        /// <summary>
        /// Forwards to the virtual PaintGridViewCell, so subclasses can change the drawing without
        /// touching the subscription.
        /// </summary>
        private void OnFilterDetailsDataGridViewCellPainting(Object sender, DataGridViewCellPaintingEventArgs e)
        {
            PaintGridViewCell(e);
        }

        #endregion
    }
}
