/*
 * Lets the user pick a browser, an optional custom executable path, and whether to open the dealer
 * page, exchanging these through three public properties. The owner sets useBrowser, browserPath
 * and OpenDealerDetailsPage before the control loads, and the Load handler pushes them into the
 * controls. From then on, the CheckedChanged and TextChanged handlers write each change back, so
 * the owner reads the properties afterwards. useBrowser holds one of six lowercase keys, one per
 * radio button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;

namespace Carbon.Net_SelfRead
{
    public class OptionenBrowserControl : UserControl
    {
        private IContainer components;
        private Label LabelBrowser;
        private RadioButton radio_StandardBrowser;
        private RadioButton radio_InternetExplorer;
        private RadioButton radio_MozillaFirefox;
        private RadioButton radio_Opera;
        private RadioButton radio_GoogleChrome;
        private RadioButton radio_Benutzerdefiniert;
        private TextBox textBox_Benutzerdefiniert;
        private Button btn_BrowserAuswahl;
        private CheckBox dealerDetailsCheckbox;

        /// <summary>
        /// Kept in step with the custom-path text box by its TextChanged handler, so it retains the
        /// last path even when another browser is chosen.
        /// </summary>
        public string browserPath { get; set; }

        /// <summary>
        /// One of the keys matched in the Load switch; any other value, null included, shows as the
        /// standard browser.
        /// </summary>
        public string useBrowser { get; set; }

        public bool OpenDealerDetailsPage { get; set; }

        public OptionenBrowserControl()
        {
            this.InitializeComponent();
            this.LabelBrowser.BackColor = AppsColorTheme.LabelBackgroundColor;
            this.LabelBrowser.ForeColor = AppsColorTheme.LabelTextColor;
        }

        private void OptionenBrowserControl_Load(object sender, EventArgs e)
        {
            // Both start disabled and are enabled only when the custom option ends up checked,
            // below or by its radio handler.
            this.textBox_Benutzerdefiniert.Enabled = false;
            // Raises TextChanged, which writes the same value back to browserPath.
            this.textBox_Benutzerdefiniert.Text = this.browserPath;
            this.btn_BrowserAuswahl.Enabled = false;
            // Setting Checked raises CheckedChanged when the value differs, and that handler
            // writes the value back to the property.
            this.dealerDetailsCheckbox.Checked = this.OpenDealerDetailsPage;
            switch (useBrowser)
            {
                case "standardbrowser":
                    radio_StandardBrowser.Checked = true;
                    break;
               
                case "internetexplorer":
                    radio_InternetExplorer.Checked = true;
                    break;
                
                case "mozillafirefox":
                    radio_MozillaFirefox.Checked = true;
                    break;
                
                case "opera":
                    radio_Opera.Checked = true;
                    break;
                
                case "chrome":
                    radio_GoogleChrome.Checked = true;
                    break;
                
                case "benutzerdefiniert":
                    radio_Benutzerdefiniert.Checked = true;
                    textBox_Benutzerdefiniert.Enabled = true;
                    btn_BrowserAuswahl.Enabled = true;
                    break;
                
                // Unknown or null keys fall back to the standard browser, whose CheckedChanged
                // handler then overwrites useBrowser with "standardbrowser".
                default:
                    radio_StandardBrowser.Checked = true;
                    break;
          
            }
		}
		
		void OnRadioStandardBrowserCheckedChanged(object sender, EventArgs e)
        {
            // Unchecking a radio button also raises CheckedChanged, so the key is written only
            // when this button became the checked one. Radio buttons in the same container uncheck
            // each other automatically.
            if (radio_StandardBrowser.Checked)
            {
                useBrowser = "standardbrowser";
			}
		}
		
		void OnRadioInternetExplorerCheckedChanged(object sender, EventArgs e)
        {
            if (radio_InternetExplorer.Checked)
            {
                useBrowser = "internetexplorer";
			}
		}
		
		void OnRadioMozillaFirefoxCheckedChanged(object sender, EventArgs e)
        {
            if (radio_MozillaFirefox.Checked)
            {
                useBrowser = "mozillafirefox";
			}
		}
		
		void OnRadio_OperaCheckedChanged(object sender, EventArgs e)
        {
            if (radio_Opera.Checked)
            {
                useBrowser = "opera";
			}
		}
		
		void OnRadioChromeCheckedChanged(object sender, EventArgs e)
        {
            if (radio_GoogleChrome.Checked)
            {
                useBrowser = "chrome";
			}
		}
		
		void OnRadioBenutzerdefiniertCheckedChanged(object sender, EventArgs e)
        {
            if (radio_Benutzerdefiniert.Checked)
            {
                useBrowser = "benutzerdefiniert";
                textBox_Benutzerdefiniert.Enabled = true;
                btn_BrowserAuswahl.Enabled = true;
			}
			else
			{
				// Runs when another radio button takes the check, locking the custom path while
				// browserPath keeps its value.
				textBox_Benutzerdefiniert.Enabled = false;
				btn_BrowserAuswahl.Enabled =false;
			}
		}
		
		void OnBrowserAuswahlClick(object sender, EventArgs e)
		{
			using OpenFileDialog auswahl = new OpenFileDialog();
			// Restricted to .exe files and opened in the Program Files folder.
			auswahl.DefaultExt = "exe";
			auswahl.Filter = "Ausführbare Dateien (*.exe)|*.exe";
			auswahl.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
			
			if(auswahl.ShowDialog() == DialogResult.OK)
			{
				// Set through the text box so that its TextChanged handler updates browserPath.
				textBox_Benutzerdefiniert.Text = auswahl.FileName;
			}
		}
		
		void OnTextBoxBenutzerdefiniertTextChanged(object sender, EventArgs e)
		{
			// Fires for every keystroke and for the assignment in Load, so browserPath follows the
			// box's text once loaded.
			browserPath = textBox_Benutzerdefiniert.Text;
		}

        private void dealerDetailsCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // The owner copies the property to AppsConfig on OK.
            this.OpenDealerDetailsPage = this.dealerDetailsCheckbox.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the designer container; the base call runs in both
			// cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Vom Komponenten-Designer generierter Code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.LabelBrowser = new System.Windows.Forms.Label();
            this.radio_StandardBrowser = new System.Windows.Forms.RadioButton();
            this.radio_InternetExplorer = new System.Windows.Forms.RadioButton();
            this.radio_MozillaFirefox = new System.Windows.Forms.RadioButton();
            this.radio_Opera = new System.Windows.Forms.RadioButton();
            this.radio_GoogleChrome = new System.Windows.Forms.RadioButton();
            this.radio_Benutzerdefiniert = new System.Windows.Forms.RadioButton();
            this.textBox_Benutzerdefiniert = new System.Windows.Forms.TextBox();
            this.btn_BrowserAuswahl = new System.Windows.Forms.Button();
            this.dealerDetailsCheckbox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // LabelBrowser
            // 
            this.LabelBrowser.BackColor = System.Drawing.Color.Silver;
            this.LabelBrowser.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelBrowser.Location = new System.Drawing.Point(0, 0);
            this.LabelBrowser.Name = "LabelBrowser";
            this.LabelBrowser.Size = new System.Drawing.Size(513, 20);
            this.LabelBrowser.TabIndex = 13;
            this.LabelBrowser.Text = "Browseroptionen";
            this.LabelBrowser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radio_StandardBrowser
            // 
            this.radio_StandardBrowser.AutoSize = true;
            this.radio_StandardBrowser.Location = new System.Drawing.Point(3, 23);
            this.radio_StandardBrowser.Name = "radio_StandardBrowser";
            this.radio_StandardBrowser.Size = new System.Drawing.Size(190, 17);
            this.radio_StandardBrowser.TabIndex = 14;
            this.radio_StandardBrowser.TabStop = true;
            this.radio_StandardBrowser.Text = "Standardbrowser verwenden";
            this.radio_StandardBrowser.UseVisualStyleBackColor = true;
            this.radio_StandardBrowser.CheckedChanged += new System.EventHandler(this.OnRadioStandardBrowserCheckedChanged);
            // 
            // radio_InternetExplorer
            // 
            this.radio_InternetExplorer.AutoSize = true;
            this.radio_InternetExplorer.Location = new System.Drawing.Point(3, 46);
            this.radio_InternetExplorer.Name = "radio_InternetExplorer";
            this.radio_InternetExplorer.Size = new System.Drawing.Size(338, 17);
            this.radio_InternetExplorer.TabIndex = 15;
            this.radio_InternetExplorer.TabStop = true;
            this.radio_InternetExplorer.Text = "Internet Explorer (im Standardverzeichnis) verwenden";
            this.radio_InternetExplorer.UseVisualStyleBackColor = true;
            this.radio_InternetExplorer.CheckedChanged += new System.EventHandler(this.OnRadioInternetExplorerCheckedChanged);
            // 
            // radio_MozillaFirefox
            // 
            this.radio_MozillaFirefox.AutoSize = true;
            this.radio_MozillaFirefox.Location = new System.Drawing.Point(3, 69);
            this.radio_MozillaFirefox.Name = "radio_MozillaFirefox";
            this.radio_MozillaFirefox.Size = new System.Drawing.Size(321, 17);
            this.radio_MozillaFirefox.TabIndex = 16;
            this.radio_MozillaFirefox.TabStop = true;
            this.radio_MozillaFirefox.Text = "Mozilla Firefox (im Standardverzeichnis) verwenden";
            this.radio_MozillaFirefox.UseVisualStyleBackColor = true;
            this.radio_MozillaFirefox.CheckedChanged += new System.EventHandler(this.OnRadioMozillaFirefoxCheckedChanged);
            // 
            // radio_Opera
            // 
            this.radio_Opera.AutoSize = true;
            this.radio_Opera.Location = new System.Drawing.Point(3, 115);
            this.radio_Opera.Name = "radio_Opera";
            this.radio_Opera.Size = new System.Drawing.Size(275, 17);
            this.radio_Opera.TabIndex = 17;
            this.radio_Opera.TabStop = true;
            this.radio_Opera.Text = "Opera (im Standardverzeichnis) verwenden";
            this.radio_Opera.UseVisualStyleBackColor = true;
            this.radio_Opera.CheckedChanged += new System.EventHandler(this.OnRadio_OperaCheckedChanged);
            // 
            // radio_GoogleChrome
            // 
            this.radio_GoogleChrome.AutoSize = true;
            this.radio_GoogleChrome.Location = new System.Drawing.Point(3, 92);
            this.radio_GoogleChrome.Name = "radio_GoogleChrome";
            this.radio_GoogleChrome.Size = new System.Drawing.Size(330, 17);
            this.radio_GoogleChrome.TabIndex = 18;
            this.radio_GoogleChrome.TabStop = true;
            this.radio_GoogleChrome.Text = "Google Chrome (im Standardverzeichnis) verwenden";
            this.radio_GoogleChrome.UseVisualStyleBackColor = true;
            this.radio_GoogleChrome.CheckedChanged += new System.EventHandler(this.OnRadioChromeCheckedChanged);
            // 
            // radio_Benutzerdefiniert
            // 
            this.radio_Benutzerdefiniert.AutoSize = true;
            this.radio_Benutzerdefiniert.Location = new System.Drawing.Point(3, 138);
            this.radio_Benutzerdefiniert.Name = "radio_Benutzerdefiniert";
            this.radio_Benutzerdefiniert.Size = new System.Drawing.Size(128, 17);
            this.radio_Benutzerdefiniert.TabIndex = 19;
            this.radio_Benutzerdefiniert.TabStop = true;
            this.radio_Benutzerdefiniert.Text = "Benutzerdefiniert:";
            this.radio_Benutzerdefiniert.UseVisualStyleBackColor = true;
            this.radio_Benutzerdefiniert.CheckedChanged += new System.EventHandler(this.OnRadioBenutzerdefiniertCheckedChanged);
            // 
            // textBox_Benutzerdefiniert
            // 
            this.textBox_Benutzerdefiniert.Location = new System.Drawing.Point(23, 161);
            this.textBox_Benutzerdefiniert.Name = "textBox_Benutzerdefiniert";
            this.textBox_Benutzerdefiniert.Size = new System.Drawing.Size(331, 21);
            this.textBox_Benutzerdefiniert.TabIndex = 20;
            this.textBox_Benutzerdefiniert.TextChanged += new System.EventHandler(this.OnTextBoxBenutzerdefiniertTextChanged);
            // 
            // btn_BrowserAuswahl
            // 
            this.btn_BrowserAuswahl.Location = new System.Drawing.Point(360, 161);
            this.btn_BrowserAuswahl.Name = "btn_BrowserAuswahl";
            this.btn_BrowserAuswahl.Size = new System.Drawing.Size(28, 21);
            this.btn_BrowserAuswahl.TabIndex = 21;
            this.btn_BrowserAuswahl.Text = "...";
            this.btn_BrowserAuswahl.UseVisualStyleBackColor = true;
            this.btn_BrowserAuswahl.Click += new System.EventHandler(this.OnBrowserAuswahlClick);
            // 
            // dealerDetailsCheckbox
            // 
            this.dealerDetailsCheckbox.AutoSize = true;
            this.dealerDetailsCheckbox.Location = new System.Drawing.Point(3, 201);
            this.dealerDetailsCheckbox.Name = "dealerDetailsCheckbox";
            this.dealerDetailsCheckbox.Size = new System.Drawing.Size(240, 17);
            this.dealerDetailsCheckbox.TabIndex = 23;
            this.dealerDetailsCheckbox.Text = "Bei mobile.de die Händlerseite öffnen";
            this.dealerDetailsCheckbox.UseVisualStyleBackColor = true;
            this.dealerDetailsCheckbox.CheckedChanged += new System.EventHandler(this.dealerDetailsCheckbox_CheckedChanged);
            // 
            // OptionenBrowserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dealerDetailsCheckbox);
            this.Controls.Add(this.btn_BrowserAuswahl);
            this.Controls.Add(this.textBox_Benutzerdefiniert);
            this.Controls.Add(this.radio_Benutzerdefiniert);
            this.Controls.Add(this.radio_GoogleChrome);
            this.Controls.Add(this.radio_Opera);
            this.Controls.Add(this.radio_MozillaFirefox);
            this.Controls.Add(this.radio_InternetExplorer);
            this.Controls.Add(this.radio_StandardBrowser);
            this.Controls.Add(this.LabelBrowser);
            this.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "OptionenBrowserControl";
            this.Size = new System.Drawing.Size(513, 348);
            this.Load += new System.EventHandler(this.OptionenBrowserControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}
