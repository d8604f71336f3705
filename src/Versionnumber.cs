using System.Reflection;

namespace Carbon
{
	/// <summary> The program's version as set in the project (file version of the assembly). </summary>
	public static class Versionnumber
	{
		public static string FileVersion
		{
			get
			{
				Assembly assembly = typeof(Versionnumber).Assembly;
				var attribute = (AssemblyFileVersionAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyFileVersionAttribute));
				return attribute != null ? attribute.Version : assembly.GetName().Version.ToString();
			}
		}
	}
}
