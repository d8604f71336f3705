/*
 * Shows a German error text in HinweisText while the typed e-mail address is invalid, and clears
 * it once the address passes.
 */
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using Carbon.WPF_Options.ViewModels;

namespace Carbon.WPF_Options.OptionsPanels
{
	/// <summary>
	/// Interaction logic for ContactFormInformationsPanel.xaml
	/// </summary>
	public partial class ContactFormInformationsPanel : UserControl
	{
		const string EMAIL_ERROR = "Die eingegebene E-mail Adresse ist Ungültig";

		public ContactFormInformationsPanel()
		{
			DataContext = new CompanyContactInformationsPanelViewModel();

			InitializeComponent();
		}

		void Email_TextChanged(object sender, TextChangedEventArgs e)
		{
			TextBox t = (sender as TextBox);

			if (CheckIfValidEmail(t.Text))
				SetEmailErrorNotification(false);
			else
				SetEmailErrorNotification(true);
		}

		bool CheckIfValidEmail(string input)
		{
			bool result;

			// Any exception from parsing, such as empty or malformed input, counts as invalid.
			try
			{
				MailAddress m = new MailAddress(input);

				result = input.LastIndexOf(".") > input.LastIndexOf("@");
			}
			catch
			{
				result = false;
			}

			return result;
		}

		void SetEmailErrorNotification(bool value)
		{
			if (value)
				HinweisText.Text = EMAIL_ERROR;
			else
				HinweisText.Text = string.Empty;
		}
	}
}
