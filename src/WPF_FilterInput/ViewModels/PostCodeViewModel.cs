using System.Collections.Generic;
using System.Linq;
using Carbon.DataModel;
using Carbon.WPF_ViewModelBase;

namespace Carbon.WPF_FilterInput.ViewModels
{
	/// <summary>
	/// The location part of a filter: post codes or places (comma-separated), the radius around
	/// each post code and the countries ("Alle Länder" stands for every country).
	/// </summary>
	public class PostCodeViewModel : ViewModelBase
	{
		public const string NO_RADIUS = "kein Umkreis";
		public const string ALL_COUNTRIES = "Alle Länder";

		public PostCodeViewModel()
		{
			Radii = new List<string> { NO_RADIUS, "10", "25", "50", "100", "150", "200", "300" };
			Countries = new List<string> { ALL_COUNTRIES };
			Countries.AddRange(new CountriesRepository().GetAllDisplayValues());
		}

		public List<string> Radii { get; }
		public List<string> Countries { get; }
		public string PostCodes { get => GetProperty("PostCodes", ""); set => SetProperty("PostCodes", value ?? ""); }
		public string Radius { get => GetProperty("Radius", NO_RADIUS); set => SetProperty("Radius", string.IsNullOrEmpty(value) ? NO_RADIUS : value); }
		public List<string> SelectedCountries { get => GetProperty("SelectedCountries", new List<string>()); set => SetProperty("SelectedCountries", value); }

		public void ReadFrom(FilterContainer filter)
		{
			PostCodes = filter.postleitzahlen;
			Radius = filter.umkreis;
			SelectedCountries = new List<string>(filter.land ?? new List<string>());
		}

		/// <summary> Entries are trimmed and empty ones dropped; no country chosen means all countries. </summary>
		public void WriteTo(FilterContainer filter)
		{
			filter.postleitzahlen = string.Join(", ", PostCodes.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0));
			filter.umkreis = Radius;
			filter.land = SelectedCountries.Count > 0 ? new List<string>(SelectedCountries) : new List<string> { ALL_COUNTRIES };
		}
	}
}
