using System.Collections.Generic;
using System.IO;
using System.Linq;
using Carbon.App;
using Carbon.Classes;
using Carbon.WPF_ViewModelBase;

namespace Carbon.WPF_FilterInput.ViewModels
{
	/// <summary>
	/// The sound of a filter: "Kein Sound", a wav file of the sounds folder (by name) or a file
	/// elsewhere (by full path, as the filter stored it).
	/// </summary>
	public class SoundPickerViewModel : ViewModelBase
	{
		public const string NO_SOUND = "Kein Sound";

		public SoundPickerViewModel(string sound)
		{
			Sounds = new List<string> { NO_SOUND };
			Sounds.AddRange(Directory.GetFiles(AppPaths.SoundsPath, "*.wav").Select(Path.GetFileName).OrderBy(x => x));
			if (!string.IsNullOrEmpty(sound) && !Sounds.Contains(sound))
			{
				Sounds.Add(sound);
			}
			SelectedSound = string.IsNullOrEmpty(sound) ? NO_SOUND : sound;
		}

		public List<string> Sounds { get; }
		public string SelectedSound { get => GetProperty("SelectedSound", NO_SOUND); set => SetProperty("SelectedSound", value); }

		/// <summary> The file to play, as MainForm.PlaySound finds it; null for "Kein Sound". </summary>
		public string GetSoundPath()
		{
			if (SelectedSound == NO_SOUND)
			{
				return null;
			}
			return SelectedSound.Contains("\\") || Path.IsPathRooted(SelectedSound) ? SelectedSound : AppPaths.SoundsPath + SelectedSound;
		}

		public bool Play()
		{
			return GetSoundPath() != null && SoundNotification.PlaySoundAsync(GetSoundPath());
		}
	}
}
