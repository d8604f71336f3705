/*
 * Builds the postcode-to-city table from the semicolon-separated file the first time it is asked
 * for and then keeps it for every later call. The autocomplete collection is built anew from that
 * cached table on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Carbon.App;
using Carbon.Logger;

namespace Carbon.Configs
{
	/// <summary>
	/// The postcode table for the own locations: Data/postcodes.csv beside the program, one
	/// "postcode;city" a line. Read once, on first use.
	/// </summary>
	public class AmbitSearch
	{
		/// <summary>
		/// Null until the first GetPLZOrtDictionary call; after that it holds the table, even when
		/// the table is empty.
		/// </summary>
		private Dictionary<string, string> postcodes;

		public Dictionary<string, string> GetPLZOrtDictionary()
		{
			if (postcodes == null)
			{
				var table = new Dictionary<string, string>();
				string path = Path.Combine(AppsConfig.GetPathOfProgram("Data"), "postcodes.csv");
				try
				{
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
						{
							string[] parts = line.Split(';');
							// A line with fewer than two fields or a blank postcode is skipped.
							// For a repeated postcode the first line wins: "10115;Berlin" followed
							// by "10115;Mitte" keeps Berlin.
							if (parts.Length >= 2 && parts[0].Trim().Length > 0 && !table.ContainsKey(parts[0].Trim()))
							{
								table.Add(parts[0].Trim(), parts[1].Trim());
							}
						}
					}
				}
				catch (Exception ex)
				{
					ErrorLogging.GetInstance().WriteLogException("AmbitSearch.GetPLZOrtDictionary", path, ex.Message);
				}
				// Assigned even after a failed read, so the file is not read again, and callers
				// get an empty or partial table.
				postcodes = table;
			}
			return postcodes;
		}

		public AutoCompleteStringCollection GetPLZAutocompleteCollection()
		{
			var collection = new AutoCompleteStringCollection();
			foreach (string postcode in GetPLZOrtDictionary().Keys)
			{
				collection.Add(postcode);
			}
			return collection;
		}
	}
}
