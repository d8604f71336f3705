using System;
using System.IO;

namespace Carbon.App
{
	/// <summary>
	/// The program's data folders under ApplicationData/Carbon. Every folder path ends with a
	/// directory separator (callers append file names to SoundsPath) and is created on first use.
	/// </summary>
	public static class AppPaths
	{
		public static string FilterPath { get { return Folder("Filter"); } }
		public static string ConfigPath { get { return Folder("Config"); } }
		public static string SoundsPath { get { return Folder("Sounds"); } }
		public static string ImageCachePath { get { return Folder("ImageCache"); } }
		public static string UpdatePath { get { return Folder("Update"); } }
		public static string LogsPath { get { return Folder("Logs"); } }

		public static string FilterPathWithFile(string name, string extension)
		{
			return WithFile(FilterPath, name, extension);
		}

		public static string ConfigPathWithFile(string name, string extension)
		{
			return WithFile(ConfigPath, name, extension);
		}

		public static string LogsPathWithFile(string name, string extension)
		{
			return WithFile(LogsPath, name, extension);
		}

		/// <summary>
		/// Built with Path.Combine like the entries of Directory.GetFiles(folder), so both can be
		/// compared as strings.
		/// </summary>
		private static string WithFile(string folder, string name, string extension)
		{
			string fileName = string.IsNullOrEmpty(extension) ? name : name + "." + extension.TrimStart('.');
			return Path.Combine(folder, fileName);
		}

		private static string Folder(string name)
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Carbon", name);
			Directory.CreateDirectory(path);
			return path + Path.DirectorySeparatorChar;
		}
	}
}
