/*
 * Edits mail notification settings through public properties that the host sets before the control
 * loads and reads back afterwards. On Load the properties are copied into the controls. From then
 * on, each control's change handler writes its value straight back into the matching property, so
 * the properties follow every edit. Security and authentication are stored internally as the
 * German combo item texts, and the property getters and setters translate them to and from the
 * config values ("None", "Basic"). enableControls keeps the Enabled states consistent with the
 * notification checkbox, the MAPI/server choice and the authentication choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using Carbon.App;
using Carbon.Logger;
using Carbon.Configs;
using Carbon.Helpers;

namespace Carbon.Net_SelfRead
{
	public class OptionenMailControl : UserControl
	{
		/// <summary>
		/// Holds the selected security combo text ("Keine", "SSL/TLS" or "STARTTLS"), which Load
		/// looks up by IndexOf; the public property translates it for callers.
		/// </summary>
		private string _server_security;
		/// <summary>
		/// Holds the authentication combo text ("Keine" or "Benutzername/Passwort"), not the config
		/// value.
		/// </summary>
		private string _server_authentication;

		private IContainer components;
		private Label label1;
		private RadioButton useMapiRadio;
		private RadioButton useServerRadio;
		private TextBox txt_email;
		private Label label2;
		private Label label3;
		private Label label4;
		private TextBox txt_server;
		private TextBox txt_user;
		private TextBox txt_pass;
		private Label LabelMail;
		private CheckBox MailNotificationcheck;
		private TextBox txt_absender;
		private Label label5;
		private CheckBox MailNotificationAllCarscheck;
		private TextBox txt_port;
		private Label label6;
		private ComboBox combo_security;
		private Label label7;
		private Label label8;
		private ComboBox combo_authentication;
		private CheckBox check_msghtml;
		private CheckBox useMobilBrowersUrlCheckbox;

		public bool activeNotification
		{
			get;
			set;
		}

		public bool activeNotificationAllCars
		{
			get;
			set;
		}

		public string empfaengeradresse
		{
			get;
			set;
		}

		public string absenderadresse
		{
			get;
			set;
		}

		public string servername
		{
			get;
			set;
		}

		public string serverport
		{
			get;
			set;
		}

		public string server_security
		{
			get
      {
				if (_server_security == "Keine")
				{
					return "None";
				}
				return _server_security;
			}
			set
			{
				// Anything other than the two protocol names, for example "None" or "ssl", is
				// stored as "Keine", which the getter then reports as "None".
				string security = value.Trim();
				if (security == "SSL/TLS" || security == "STARTTLS")
				{
					_server_security = value.Trim();
					return;
				}
				_server_security = "Keine";
			}
		}

		public string server_authentication
		{
			get
			{
				// Maps back to config values: "Basic" for username/password and "None" for
				// everything else, including a field that was never set.
				if (_server_authentication == "Benutzername/Passwort")
				{
					return "Basic";
				}
				return "None";
			}
			set
			{
				// Only "Basic" selects username/password; any other value, including "None",
				// becomes "Keine".
				string authentication = value.Trim();
				if (authentication == "Basic")
				{
					_server_authentication = "Benutzername/Passwort";
					return;
				}
				_server_authentication = "Keine";
			}
		}

		public bool messageAsHTML
		{
			get;
			set;
		}

		public bool useMobilBrowersUrl
		{
			get;
			set;
		}

		public string username
		{
			get;
			set;
		}

		public string passwort
		{
			get;
			set;
		}

		public bool useMAPI
		{
			get;
			set;
		}

		public OptionenMailControl()
		{
			InitializeComponent();

			LabelMail.BackColor = AppsColorTheme.LabelBackgroundColor;
			LabelMail.ForeColor = AppsColorTheme.LabelTextColor;
		}

    private void OptionenMailControl_Load(object sender, EventArgs e)
    {
			// Captured first because selecting the security item below fires
			// combo_security_SelectedIndexChanged, which overwrites txt_port and, through
			// txt_port_TextChanged, also serverport.
			string loadedPort = serverport;
			MailNotificationcheck.Checked = activeNotification;
			MailNotificationAllCarscheck.Checked = activeNotificationAllCars;
			txt_email.Text = empfaengeradresse;
			txt_absender.Text = absenderadresse;
			txt_server.Text = servername;
			txt_port.Text = serverport;
			// Selection is by display text, so _server_security must already hold one of the combo
			// item texts, as the property setter ensures.
			combo_security.SelectedIndex = combo_security.Items.IndexOf(_server_security);
			combo_authentication.SelectedIndex = combo_authentication.Items.IndexOf(_server_authentication);
			txt_user.Text = username;
			txt_pass.Text = passwort;
			check_msghtml.Checked = messageAsHTML;
			useMobilBrowersUrlCheckbox.Checked = useMobilBrowersUrl;

			// Checking one radio unchecks the other, and useMapiRadio_CheckedChanged keeps useMAPI
			// in step either way.
			if (useMAPI)
			{
				useMapiRadio.Checked = true;
			}
			else
			{
				useServerRadio.Checked = true;
			}

			// This must come after the security selection, so that a non-empty loaded port
			// wins over the 465/25 default that the selection wrote.
			if ((txt_port.Text != loadedPort) && !string.IsNullOrEmpty(loadedPort))
			{
				txt_port.Text = loadedPort;
				serverport = loadedPort;
			}

			// Runs last so the Enabled states match all the values just loaded.
			enableControls();
		}

		private void useServerRadio_CheckedChanged(object sender, EventArgs e)
		{
			enableControls();
		}

		private void useMapiRadio_CheckedChanged(object sender, EventArgs e)
		{
			enableControls();
			// This handler fires both when the MAPI radio is checked and when the server radio
			// unchecks it, so it alone keeps useMAPI current.
			useMAPI = useMapiRadio.Checked;
		}

		/// <summary>
		/// Recomputes each dependent Enabled state from the current control values. It is called
		/// after load and after any change to the notification checkbox, the radios or the
		/// authentication choice. The recipient field and the mobile URL checkbox are never
		/// disabled here.
		/// </summary>
		private void enableControls()
		{
			if (MailNotificationcheck.Checked)
			{
				MailNotificationAllCarscheck.Enabled = true;
			}
			else
			{
				MailNotificationAllCarscheck.Enabled = false;
			}
			if (useMapiRadio.Checked)
			{
				txt_absender.Enabled = false;
				txt_server.Enabled = false;
				txt_port.Enabled = false;
				combo_security.Enabled = false;
				combo_authentication.Enabled = false;
				txt_user.Enabled = false;
				txt_pass.Enabled = false;
				check_msghtml.Enabled = false;
			}
			else
			{
				txt_absender.Enabled = true;
				txt_server.Enabled = true;
				txt_port.Enabled = true;
				combo_security.Enabled = true;
				combo_authentication.Enabled = true;
				// With no authentication item selected, the cast yields null, so the credential
				// boxes stay enabled.
				if ((combo_authentication.SelectedItem as string) == "Keine")
				{
					txt_user.Enabled = false;
					txt_pass.Enabled = false;
				}
				else
				{
					txt_user.Enabled = true;
					txt_pass.Enabled = true;
				}
				check_msghtml.Enabled = true;
			}
		}

		private void txt_email_TextChanged(object sender, EventArgs e)
		{
			empfaengeradresse = txt_email.Text;
		}

		private void txt_absender_TextChanged(object sender, EventArgs e)
		{
			absenderadresse = txt_absender.Text;
		}

		private void txt_server_TextChanged(object sender, EventArgs e)
		{
			servername = txt_server.Text;
		}

		private void txt_port_TextChanged(object sender, EventArgs e)
		{
			serverport = txt_port.Text;
		}

		private void combo_security_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Each security change resets the port to a default, replacing any port typed earlier:
			// 465 for SSL/TLS, and 25 for "Keine" and STARTTLS.
			_server_security = combo_security.SelectedItem.ToString();
			if (_server_security == "SSL/TLS")
			{
				txt_port.Text = "465";
				return;
			}
			txt_port.Text = "25";
		}

		private void combo_authentication_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Stored as combo text, which enableControls then compares with "Keine" to toggle the
			// credential boxes.
			_server_authentication = combo_authentication.SelectedItem.ToString();
			enableControls();
		}

		private void txt_user_TextChanged(object sender, EventArgs e)
		{
			username = txt_user.Text;
		}

		private void txt_pass_TextChanged(object sender, EventArgs e)
		{
			passwort = txt_pass.Text;
		}

		private void check_msghtml_CheckedChanged(object sender, EventArgs e)
		{
			messageAsHTML = check_msghtml.Checked;
		}

		private void MailNotificationcheck_CheckedChanged(object sender, EventArgs e)
		{
			activeNotification = MailNotificationcheck.Checked;
			enableControls();
		}

		private void MailNotificationAllCarscheck_CheckedChanged(object sender, EventArgs e)
		{
			activeNotificationAllCars = MailNotificationAllCarscheck.Checked;
		}

		private void useMobilBrowersUrlCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			useMobilBrowersUrl = useMobilBrowersUrlCheckbox.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The combo item texts set here are the exact strings that the private fields and property
		/// setters use, so they must stay in step.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.useMapiRadio = new RadioButton();
			this.useServerRadio = new RadioButton();
			this.txt_email = new TextBox();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.txt_server = new TextBox();
			this.txt_user = new TextBox();
			this.txt_pass = new TextBox();
			this.LabelMail = new Label();
			this.MailNotificationcheck = new CheckBox();
			this.txt_absender = new TextBox();
			this.label5 = new Label();
			this.MailNotificationAllCarscheck = new CheckBox();
			this.txt_port = new TextBox();
			this.label6 = new Label();
			this.combo_security = new ComboBox();
			this.label7 = new Label();
			this.label8 = new Label();
			this.combo_authentication = new ComboBox();
			this.check_msghtml = new CheckBox();
			this.useMobilBrowersUrlCheckbox = new CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new Point(6, 89);
			this.label1.Name = "label1";
			this.label1.Size = new Size(326, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "e-Mail Empfänger";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// useMapiRadio
			// 
			this.useMapiRadio.AutoSize = true;
			this.useMapiRadio.Location = new Point(23, 46);
			this.useMapiRadio.Name = "useMapiRadio";
			this.useMapiRadio.Size = new Size(121, 17);
			this.useMapiRadio.TabIndex = 2;
			this.useMapiRadio.TabStop = true;
			this.useMapiRadio.Text = "MAPI verwenden";
			this.useMapiRadio.UseVisualStyleBackColor = true;
			this.useMapiRadio.CheckedChanged += new EventHandler(this.useMapiRadio_CheckedChanged);
			// 
			// useServerRadio
			// 
			this.useServerRadio.AutoSize = true;
			this.useServerRadio.Location = new Point(23, 69);
			this.useServerRadio.Name = "useServerRadio";
			this.useServerRadio.Size = new Size(151, 17);
			this.useServerRadio.TabIndex = 3;
			this.useServerRadio.TabStop = true;
			this.useServerRadio.Text = "Mailserver verwenden";
			this.useServerRadio.UseVisualStyleBackColor = true;
			this.useServerRadio.CheckedChanged += new EventHandler(this.useServerRadio_CheckedChanged);
			// 
			// txt_email
			// 
			this.txt_email.Location = new Point(6, 112);
			this.txt_email.Name = "txt_email";
			this.txt_email.Size = new Size(326, 21);
			this.txt_email.TabIndex = 4;
			this.txt_email.TextChanged += new EventHandler(this.txt_email_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new Point(6, 199);
			this.label2.Name = "label2";
			this.label2.Size = new Size(262, 20);
			this.label2.TabIndex = 4;
			this.label2.Text = "Ausgangsmailserver";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new Point(6, 340);
			this.label3.Name = "label3";
			this.label3.Size = new Size(160, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Benutzername";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new Point(172, 340);
			this.label4.Name = "label4";
			this.label4.Size = new Size(160, 20);
			this.label4.TabIndex = 6;
			this.label4.Text = "Passwort";
			this.label4.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// txt_server
			// 
			this.txt_server.Location = new Point(6, 222);
			this.txt_server.Name = "txt_server";
			this.txt_server.Size = new Size(262, 21);
			this.txt_server.TabIndex = 6;
			this.txt_server.TextChanged += new EventHandler(this.txt_server_TextChanged);
			// 
			// txt_user
			// 
			this.txt_user.Location = new Point(6, 363);
			this.txt_user.Name = "txt_user";
			this.txt_user.Size = new Size(160, 21);
			this.txt_user.TabIndex = 9;
			this.txt_user.TextChanged += new EventHandler(this.txt_user_TextChanged);
			// 
			// txt_pass
			// 
			this.txt_pass.Location = new Point(172, 363);
			this.txt_pass.Name = "txt_pass";
			this.txt_pass.PasswordChar = '*';
			this.txt_pass.Size = new Size(160, 21);
			this.txt_pass.TabIndex = 10;
			this.txt_pass.TextChanged += new EventHandler(this.txt_pass_TextChanged);
			// 
			// LabelMail
			// 
			this.LabelMail.BackColor = Color.Silver;
			this.LabelMail.Dock = DockStyle.Top;
			this.LabelMail.Location = new Point(0, 0);
			this.LabelMail.Name = "LabelMail";
			this.LabelMail.Size = new Size(513, 20);
			this.LabelMail.TabIndex = 13;
			this.LabelMail.Text = "e-Mail Benachrichtigungsoptionen";
			this.LabelMail.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// MailNotificationcheck
			// 
			this.MailNotificationcheck.AutoSize = true;
			this.MailNotificationcheck.Location = new Point(3, 23);
			this.MailNotificationcheck.Name = "MailNotificationcheck";
			this.MailNotificationcheck.Size = new Size(223, 17);
			this.MailNotificationcheck.TabIndex = 0;
			this.MailNotificationcheck.Text = "e-Mail Benachrichtigung aktivieren";
			this.MailNotificationcheck.UseVisualStyleBackColor = true;
			this.MailNotificationcheck.CheckedChanged += new EventHandler(this.MailNotificationcheck_CheckedChanged);
			// 
			// txt_absender
			// 
			this.txt_absender.Location = new Point(6, 175);
			this.txt_absender.Name = "txt_absender";
			this.txt_absender.Size = new Size(326, 21);
			this.txt_absender.TabIndex = 5;
			this.txt_absender.TextChanged += new EventHandler(this.txt_absender_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new Point(6, 152);
			this.label5.Name = "label5";
			this.label5.Size = new Size(326, 20);
			this.label5.TabIndex = 15;
			this.label5.Text = "e-Mail Absender";
			this.label5.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// MailNotificationAllCarscheck
			// 
			this.MailNotificationAllCarscheck.AutoSize = true;
			this.MailNotificationAllCarscheck.Location = new Point(232, 23);
			this.MailNotificationAllCarscheck.Name = "MailNotificationAllCarscheck";
			this.MailNotificationAllCarscheck.Size = new Size(192, 17);
			this.MailNotificationAllCarscheck.TabIndex = 1;
			this.MailNotificationAllCarscheck.Text = "Für alle gefilterten Fahrzeuge";
			this.MailNotificationAllCarscheck.UseVisualStyleBackColor = true;
			this.MailNotificationAllCarscheck.CheckedChanged += new EventHandler(this.MailNotificationAllCarscheck_CheckedChanged);
			// 
			// txt_port
			// 
			this.txt_port.Location = new Point(274, 222);
			this.txt_port.Name = "txt_port";
			this.txt_port.Size = new Size(58, 21);
			this.txt_port.TabIndex = 18;
			this.txt_port.TextChanged += new EventHandler(this.txt_port_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new Point(271, 199);
			this.label6.Name = "label6";
			this.label6.Size = new Size(61, 20);
			this.label6.TabIndex = 19;
			this.label6.Text = "Port";
			this.label6.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// combo_security
			// 
			this.combo_security.DropDownStyle = ComboBoxStyle.DropDownList;
			this.combo_security.FormattingEnabled = true;
			this.combo_security.Items.AddRange(new object[] {
			"Keine",
			"SSL/TLS",
			"STARTTLS"});
			this.combo_security.Location = new Point(6, 269);
			this.combo_security.Name = "combo_security";
			this.combo_security.Size = new Size(326, 21);
			this.combo_security.TabIndex = 7;
			this.combo_security.SelectedIndexChanged += new EventHandler(this.combo_security_SelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.Location = new Point(6, 246);
			this.label7.Name = "label7";
			this.label7.Size = new Size(326, 20);
			this.label7.TabIndex = 21;
			this.label7.Text = "Verschlüsselung";
			this.label7.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new Point(6, 293);
			this.label8.Name = "label8";
			this.label8.Size = new Size(326, 20);
			this.label8.TabIndex = 22;
			this.label8.Text = "Authentifizierung";
			this.label8.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// combo_authentication
			// 
			this.combo_authentication.DropDownStyle = ComboBoxStyle.DropDownList;
			this.combo_authentication.FormattingEnabled = true;
			this.combo_authentication.Items.AddRange(new object[] {
			"Keine",
			"Benutzername/Passwort"});
			this.combo_authentication.Location = new Point(6, 316);
			this.combo_authentication.Name = "combo_authentication";
			this.combo_authentication.Size = new Size(326, 21);
			this.combo_authentication.TabIndex = 8;
			this.combo_authentication.SelectedIndexChanged += new EventHandler(this.combo_authentication_SelectedIndexChanged);
			// 
			// check_msghtml
			// 
			this.check_msghtml.AutoSize = true;
			this.check_msghtml.Location = new Point(6, 390);
			this.check_msghtml.Name = "check_msghtml";
			this.check_msghtml.Size = new Size(197, 17);
			this.check_msghtml.TabIndex = 11;
			this.check_msghtml.Text = "Nachricht als HTML versenden";
			this.check_msghtml.UseVisualStyleBackColor = true;
			this.check_msghtml.CheckedChanged += new EventHandler(this.check_msghtml_CheckedChanged);
			// 
			// useMobilBrowersUrlCheckbox
			// 
			this.useMobilBrowersUrlCheckbox.AutoSize = true;
			this.useMobilBrowersUrlCheckbox.Location = new Point(6, 413);
			this.useMobilBrowersUrlCheckbox.Name = "useMobilBrowersUrlCheckbox";
			this.useMobilBrowersUrlCheckbox.Size = new Size(263, 17);
			this.useMobilBrowersUrlCheckbox.TabIndex = 23;
			this.useMobilBrowersUrlCheckbox.Text = "URL für Mobiletelefon-Browser versenden";
			this.useMobilBrowersUrlCheckbox.UseVisualStyleBackColor = true;
			this.useMobilBrowersUrlCheckbox.CheckedChanged += new EventHandler(this.useMobilBrowersUrlCheckbox_CheckedChanged);
			// 
			// OptionenMailControl
			// 
			this.AutoScaleDimensions = new SizeF(7F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.useMobilBrowersUrlCheckbox);
			this.Controls.Add(this.check_msghtml);
			this.Controls.Add(this.combo_authentication);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.combo_security);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txt_port);
			this.Controls.Add(this.MailNotificationAllCarscheck);
			this.Controls.Add(this.txt_absender);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.MailNotificationcheck);
			this.Controls.Add(this.LabelMail);
			this.Controls.Add(this.txt_pass);
			this.Controls.Add(this.txt_user);
			this.Controls.Add(this.txt_server);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txt_email);
			this.Controls.Add(this.useServerRadio);
			this.Controls.Add(this.useMapiRadio);
			this.Controls.Add(this.label1);
			this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.Name = "OptionenMailControl";
			this.Size = new Size(513, 442);
			this.Load += new EventHandler(this.OptionenMailControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
