/*
 * Shows a modal form for editing one location's description, country, postcode, city and street,
 * and hands the result back through the LocationContainer property. The constructor loads a
 * postcode-to-city table and postcode autocomplete entries from configuration, fills the country
 * list, selects Germany by default and then copies in any container passed to it. When focus
 * leaves the postcode box, a German postcode that passes validation looks up its city and
 * overwrites the city box. The OK button checks the postcode again and either copies every field
 * back into the container and closes, or shows an error and keeps the dialog open.
 */
namespace Carbon.OptionWindow
{
    using System;
    using System.Collections.Generic;
    using Carbon.Configs;
    using Carbon.DataModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Carbon.Helpers;

    /// <summary>
    /// Edit window for the stock location container.
    /// </summary>
    public class LocationContainerEditWindow : Form
    {
        /// <summary>
        /// Compared by exact string equality with the country list entries, so it must match the
        /// display value that CountriesRepository returns for Germany.
        /// </summary>
        private const string DEUTSCHLAND = "Deutschland";
        /// <summary>
        /// Maps a postcode to a city name; it is filled once in the constructor from configuration
        /// and may be null, which UpdateCityTextBox checks for.
        /// </summary>
        private Dictionary<string, string> zipCodeCityDictionary;
        private System.ComponentModel.IContainer components;
        private Label cityLabel;
        private Label zipCodeLabel;
        private Label streetLabel;
        private Label descriptionLabel;
        private TextBox descriptionTextBox;
        private ComboBox countriesComboBox;
        private Label label1;
        private TextBox zipTextBox;
        private TextBox cityTextBox;
        private TextBox streetTextBox;
        private Button cancelButton;
        private Button okButton;

        /// <summary>
        /// Get the data model Location container.
        /// </summary>
        public LocationContainer LocationContainer
        {
            // Holds the container passed to the constructor, or null until OK creates a new one;
            // the caller reads it after an OK result.
            get;
            private set;
        }

        /// <summary>
        /// Selects the first item whose ToString equals the given country; if none matches, the
        /// current selection is left as it is.
        /// </summary>
        private void SetCountryComboboxSelection(string country)
        {
            for (int index = 0; index < countriesComboBox.Items.Count; index++)
            {
                string item = countriesComboBox.Items[index].ToString();

                if (item == country)
                {
                    countriesComboBox.SelectedIndex = index;
                    break;
                }
            }
        }

        /// <summary>
        /// Update the window view to show data from the location container.
        /// </summary>
        /// <param name="container">The location container</param>
        private void UpdateView(LocationContainer container)
        {
            // A null container leaves every field at its default, with Germany selected.
            if (container != null)
            {
                this.descriptionTextBox.Text = container.Description.Trim();
                this.zipTextBox.Text = container.ZipCode.Trim();
                this.streetTextBox.Text = container.Street.Trim();
                this.cityTextBox.Text = container.City.Trim();
                this.SetCountryComboboxSelection(container.Country);
            }
        }

        /// <summary>
        /// Event is raised when user clicks the ok button.
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">EventArgs</param>
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            // Non-German countries always pass; for Germany the trimmed postcode must be exactly
            // five characters that pass HasOnlyDigits.
            if (this.IsZipCodeValidOnExit())
            {
                // A container passed to the constructor is updated in place, so the caller's
                // object changes; a new one is created only when none was given.
                if (this.LocationContainer == null)
                {
                    this.LocationContainer = new LocationContainer();
                }

                this.LocationContainer.Country = this.countriesComboBox.SelectedItem.ToString();
                this.LocationContainer.Description = this.descriptionTextBox.Text.Trim();
                this.LocationContainer.City = this.cityTextBox.Text.Trim();
                this.LocationContainer.ZipCode = this.zipTextBox.Text.Trim();
                this.LocationContainer.Street = this.streetTextBox.Text.Trim();

                // Setting DialogResult closes a form shown with ShowDialog; on the invalid branch
                // it stays unset and the dialog stays open.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.ShowInvalidInputMessageBox("Die Postleitzahl ist falsch oder unvollständig.");
            }    
        }

        /// <summary>
        /// Event is raised when user clicks the cancel button.
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">EventArgs</param>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">LocationContainer</param>
        public LocationContainerEditWindow(LocationContainer container = null)
        {
            // Must run first, because every later step uses the child controls it creates.
            this.InitializeComponent();
            this.Icon = AppsImages.SettingsForm;
            this.BackColor = AppsColorTheme.WindowBackgroundColor;

            this.zipCodeCityDictionary = AppsConfig.AmbitSearch.GetPLZOrtDictionary();
            this.zipTextBox.AutoCompleteCustomSource = AppsConfig.AmbitSearch.GetPLZAutocompleteCollection();

            foreach (string country in new CountriesRepository().GetAllDisplayValues())
            {
                this.countriesComboBox.Items.Add(country);
            }

            // Germany is selected before the container is applied, so it remains selected when the
            // container's country is not in the list.
            this.SetCountryComboboxSelection(DEUTSCHLAND);

            if (container != null)
            {
                this.LocationContainer = container;
                this.UpdateView(container);
            }
        }

        /// <summary>
        /// Triggers when zip text box is validating, basicly on exit.
        /// </summary>
        /// <param name="sender">The caller object.</param>
        /// <param name="e">CancelEventArgs</param>
        private void OnZipTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // e.Cancel is never set, so focus may leave the box even when the postcode is
            // rejected. The OK button checks again. The postcode table is German, so only a German
            // postcode names the city.
            string zipCode = this.zipTextBox.Text.Trim();

            if (this.IsZipCodeValid(zipCode) && this.countriesComboBox.SelectedItem.ToString() == DEUTSCHLAND)
            {
                this.UpdateCityTextBox(zipCode);
            }
        }

        /// <summary>
        /// Updates the city text box depending on value of the zip code.
        /// </summary>
        /// <param name="zipCode">The zip code.</param>
        private void UpdateCityTextBox(string zipCode)
        {
            string cityName = string.Empty;

            // An unknown postcode or a missing table leaves whatever city the user typed.
            if (this.zipCodeCityDictionary != null 
                && this.zipCodeCityDictionary.TryGetValue(zipCode, out cityName))
            {
                this.cityTextBox.Text = cityName;
            }
        }

        private bool IsZipCodeValidOnExit()
        {
            bool result = false;

            // For Germany, "1234" fails on length and "12a45" fails the digit check, while "01234"
            // passes; an empty box fails as well.
            if (this.countriesComboBox.SelectedItem.ToString() != DEUTSCHLAND)
            {
                result = true;
            }
            else
            {
                string zipCode = this.zipTextBox.Text.Trim();

                if (zipCode.Length == 5
                    && zipCode.HasOnlyDigits())
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike IsZipCodeValidOnExit, this one reports problems itself: an empty German postcode
        /// returns false with no message, "123" shows the five-digit message, and "12a45" shows the
        /// digits-only message and moves focus back to the postcode box.
        /// </summary>
        private bool IsZipCodeValid(string zipCode)
        {
            bool result = false;

            if (this.countriesComboBox.SelectedItem.ToString() != DEUTSCHLAND)
            {
                result = true;
            }
            else if (!string.IsNullOrEmpty(zipCode))
            {
                if (zipCode.Length == 5)
                {
                    result = true;

                    if (!zipCode.HasOnlyDigits())
                    {
                        this.ShowInvalidInputMessageBox("Es sind nur Zahlen erlaubt.");
                        this.zipTextBox.Focus();
                        result = false;
                    }
                }
                else
                {
                    this.ShowInvalidInputMessageBox("Die Postleitzahl muss 5-stellig sein.");
                }
            }

            return result;
        }

        /// <summary>
        /// Shows an message box.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ShowInvalidInputMessageBox(string message)
        {
            // The title and both messages are in German, matching the form's labels.
            MessageBox.Show(
                message,
                "Eingabefehler!",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Disposes any resources used by this window class.
        /// </summary>
        /// <param name="disposing">True if managed resources must be released as well.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are disposed by the
            // base Form.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inits the <see cref="LocationContainerEditWindow"/> Window with its child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.cityLabel = new System.Windows.Forms.Label();
            this.zipCodeLabel = new System.Windows.Forms.Label();
            this.streetLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.countriesComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.zipTextBox = new System.Windows.Forms.TextBox();
            this.cityTextBox = new System.Windows.Forms.TextBox();
            this.streetTextBox = new System.Windows.Forms.TextBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cityLabel
            // 
            this.cityLabel.BackColor = System.Drawing.Color.Transparent;
            this.cityLabel.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.cityLabel.Location = new System.Drawing.Point(12, 159);
            this.cityLabel.Name = "cityLabel";
            this.cityLabel.Size = new System.Drawing.Size(166, 21);
            this.cityLabel.TabIndex = 27;
            this.cityLabel.Text = "Ort";
            this.cityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zipCodeLabel
            // 
            this.zipCodeLabel.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.zipCodeLabel.Location = new System.Drawing.Point(12, 109);
            this.zipCodeLabel.Name = "zipCodeLabel";
            this.zipCodeLabel.Size = new System.Drawing.Size(73, 23);
            this.zipCodeLabel.TabIndex = 26;
            this.zipCodeLabel.Text = "Postleitzahl";
            this.zipCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // streetLabel
            // 
            this.streetLabel.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.streetLabel.Location = new System.Drawing.Point(12, 207);
            this.streetLabel.Name = "streetLabel";
            this.streetLabel.Size = new System.Drawing.Size(112, 23);
            this.streetLabel.TabIndex = 28;
            this.streetLabel.Text = "Straße";
            this.streetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.descriptionLabel.Location = new System.Drawing.Point(12, 9);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(147, 23);
            this.descriptionLabel.TabIndex = 25;
            this.descriptionLabel.Text = "Standort-Bezeichnung";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.descriptionTextBox.Location = new System.Drawing.Point(15, 35);
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new System.Drawing.Size(315, 21);
            this.descriptionTextBox.TabIndex = 29;
            // 
            // countriesComboBox
            // 
            this.countriesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.countriesComboBox.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.countriesComboBox.FormattingEnabled = true;
            this.countriesComboBox.Location = new System.Drawing.Point(15, 85);
            this.countriesComboBox.Name = "countriesComboBox";
            this.countriesComboBox.Size = new System.Drawing.Size(315, 21);
            this.countriesComboBox.TabIndex = 30;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.label1.Location = new System.Drawing.Point(12, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 23);
            this.label1.TabIndex = 31;
            this.label1.Text = "Land";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zipTextBox
            // 
            this.zipTextBox.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.zipTextBox.Location = new System.Drawing.Point(15, 135);
            this.zipTextBox.Name = "zipTextBox";
            this.zipTextBox.Size = new System.Drawing.Size(315, 21);
            this.zipTextBox.TabIndex = 32;
            this.zipTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnZipTextBoxValidating);
            // 
            // cityTextBox
            // 
            this.cityTextBox.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.cityTextBox.Location = new System.Drawing.Point(15, 183);
            this.cityTextBox.Name = "cityTextBox";
            this.cityTextBox.Size = new System.Drawing.Size(315, 21);
            this.cityTextBox.TabIndex = 33;
            // 
            // streetTextBox
            // 
            this.streetTextBox.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.streetTextBox.Location = new System.Drawing.Point(15, 233);
            this.streetTextBox.Name = "streetTextBox";
            this.streetTextBox.Size = new System.Drawing.Size(315, 21);
            this.streetTextBox.TabIndex = 34;
            // 
            // cancelButton
            // 
            this.cancelButton.AutoSize = true;
            this.cancelButton.Location = new System.Drawing.Point(232, 283);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(98, 23);
            this.cancelButton.TabIndex = 35;
            this.cancelButton.Text = "Abbrechen";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // okButton
            // 
            this.okButton.AutoSize = true;
            this.okButton.Location = new System.Drawing.Point(128, 283);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(98, 23);
            this.okButton.TabIndex = 36;
            this.okButton.Text = "Übernehmen";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // LocationContainerEditWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(347, 319);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.streetTextBox);
            this.Controls.Add(this.cityTextBox);
            this.Controls.Add(this.zipTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.countriesComboBox);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.cityLabel);
            this.Controls.Add(this.zipCodeLabel);
            this.Controls.Add(this.streetLabel);
            this.Controls.Add(this.descriptionLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocationContainerEditWindow";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Standort";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
