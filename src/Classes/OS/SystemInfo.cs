using System;
using Microsoft.Win32;

namespace Carbon.Classes.OS
{
	/// <summary> Facts about the computer the program runs on. </summary>
	public static class SystemInfo
	{
		public enum IEVersion
		{
			IE_8 = 8,
			IE_9 = 9,
			IE_10 = 10,
			IE_11 = 11
		}

		/// <summary> True when the installed Internet Explorer (its registry version) is at least the given one; false without one. </summary>
		public static bool IsIEVersionHigher(IEVersion version)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer"))
				{
					string text = key == null ? null : (key.GetValue("svcVersion") ?? key.GetValue("Version")) as string;
					Version installed;
					return text != null && Version.TryParse(text, out installed) && installed.Major >= (int)version;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
