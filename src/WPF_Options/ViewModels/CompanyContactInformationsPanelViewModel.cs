using Carbon.Configs;
using Carbon.WPF_ViewModelBase;

namespace Carbon.WPF_Options.ViewModels
{
	/// <summary>
	/// The dealer's contact address of the contact form panel; it starts with the mail sender
	/// address of the settings.
	/// </summary>
	public class CompanyContactInformationsPanelViewModel : ViewModelBase
	{
		public string Email { get => GetProperty("Email", AppsConfig.email_absenderadresse); set => SetProperty("Email", value); }
	}
}
