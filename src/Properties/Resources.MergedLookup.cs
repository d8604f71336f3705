/*
 * Reads the embedded merged make/model XML as text, anew on each read of the property.
 */
using System.IO;

namespace Carbon.Properties
{
	internal static partial class Resources
	{
		/// <summary> The merged make/model lookup (Resources/MergedLookup.xml, embedded). </summary>
		internal static string MergedLookup
		{
			get
			{
				// The name is under Carbon.Resources, unlike the template pages under
				// Carbon.Properties.
				using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Carbon.Resources.MergedLookup.xml"))
				using (StreamReader reader = new StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			}
		}
	}
}
