using System.IO;
using System.Reflection;

namespace Carbon.Properties
{
	/// <summary> The program's text resources, embedded from the Properties folder. </summary>
	internal static partial class Resources
	{
		/// <summary> The vehicle details page for newer browser engines. </summary>
		internal static string CarTemplate { get { return ReadText("CarTemplate.html"); } }

		/// <summary> The vehicle details page for older browser engines (no CSS3). </summary>
		internal static string CarTemplateSupport { get { return ReadText("CarTemplateSupport.html"); } }

		private static string ReadText(string name)
		{
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Carbon.Properties." + name))
			using (StreamReader reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
