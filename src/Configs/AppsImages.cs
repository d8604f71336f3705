using System.Drawing;

namespace Carbon.Configs
{
	/// <summary> The program's images; blank placeholders of the right size (the artwork is not shipped). </summary>
	public static class AppsImages
	{
		public static Icon ApplicationForm { get { return SystemIcons.Application; } }
		public static Icon SettingsForm { get { return SystemIcons.Application; } }
		public static Image SplashScreen { get; } = new Bitmap(450, 300);
		public static Bitmap NewAdvertise { get; } = new Bitmap(16, 16);
		public static Bitmap ReloadVehicle { get; } = new Bitmap(16, 16);
		public static Bitmap BCAVehicle { get; } = new Bitmap(16, 16);
		public static Image PlayGreen { get; } = new Bitmap(16, 16);
		public static Image Pencil { get; } = new Bitmap(16, 16);
		public static Image TrashBin { get; } = new Bitmap(16, 16);
	}
}
