using System.Collections.Generic;
using System.Windows.Forms;
using Carbon.DataModel;
using Carbon.Storage;

namespace Carbon.Import
{
	/// <summary>
	/// Takes the search parameters (filters) of a Platinum installation: the user picks its filter
	/// file (encrypted store or plain filter XML); the filters are read with a repository of their own.
	/// </summary>
	public class PlatinumImporter
	{
		/// <summary>The filters of the chosen file; empty when nothing was chosen or read.</summary>
		public List<FilterContainer> Import()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = "Platinum Suchparameter importieren";
				dialog.Filter = "Filterdateien (*." + FilterContainerRepository.CRYPT_DATA_FILE_END + ";*.xml)|*." +
					FilterContainerRepository.CRYPT_DATA_FILE_END + ";*.xml";
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return new List<FilterContainer>();
				}
				return Import(dialog.FileName);
			}
		}

		public List<FilterContainer> Import(string path)
		{
			FilterContainerRepository repository = new FilterContainerRepository();
			return repository.LoadFromXml(path, false) ? repository.GetFilterList() : new List<FilterContainer>();
		}
	}
}
