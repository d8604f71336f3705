namespace Carbon.Views.Fonts
{
	/// <summary>
	/// Font families the program ships as files beside the executable. The name with '_' turned into
	/// '-' is the file name without ".ttf" (Roboto_Light -> Roboto-Light.ttf).
	/// </summary>
	public enum FontFamily
	{
		Roboto_Light,
		Roboto_Regular,
		Roboto_Bold
	}
}
