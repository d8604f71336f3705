using System;
using System.IO;
using System.Media;
using Carbon.Logger;

namespace Carbon.Classes
{
	/// <summary>
	/// Plays a wav file without waiting for it to end.
	/// </summary>
	public static class SoundNotification
	{
		/// <summary>While true nothing is played (the main menu's "Sound aus").</summary>
		public static bool Muted { get; set; }

		/// <summary>False when muted, or when the file is missing or cannot be played (logged).</summary>
		public static bool PlaySoundAsync(string path)
		{
			if (Muted)
			{
				return false;
			}
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				ErrorLogging.GetInstance().WriteLogMessage("SoundNotification.PlaySoundAsync", "Datei fehlt: " + path);
				return false;
			}
			try
			{
				new SoundPlayer(path).Play();
				return true;
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("SoundNotification.PlaySoundAsync", path, ex.Message);
				return false;
			}
		}
	}
}
