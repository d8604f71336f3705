using System.Drawing;

namespace Carbon.Configs
{
	/// <summary> A font setting of a list: its properties are saved, the Font is made from them. </summary>
	public class FontConfig
	{
		private Font font;

		public string FontName { get; set; } = "Microsoft Sans Serif";
		public float FontSize { get; set; } = 8.25f;
		public FontStyle FontStyle { get; set; } = FontStyle.Regular;

		/// <summary> Makes the font anew from the properties (after Load or a change in the settings). </summary>
		public void UpdateFontFromProperies()
		{
			font = new Font(FontName, FontSize > 0 ? FontSize : 8.25f, FontStyle);
		}

		public Font GetFont()
		{
			if (font == null)
			{
				UpdateFontFromProperies();
			}
			return font;
		}
	}
}
