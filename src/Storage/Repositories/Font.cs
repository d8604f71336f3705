using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;

namespace Carbon.Storage.Repositories
{
	/// <summary>
	/// Hands out the program's fonts. A family is loaded from its .ttf file in the program folder;
	/// without the file a system sans-serif font is used. Fonts are cached per family and size, so
	/// callers that paint often (grid cells) do not create a new font each time.
	/// </summary>
	public static class Font
	{
		private static readonly object lockObject = new object();
		private static readonly PrivateFontCollection fontCollection = new PrivateFontCollection();
		private static readonly Dictionary<Carbon.Views.Fonts.FontFamily, System.Drawing.FontFamily> families = new Dictionary<Carbon.Views.Fonts.FontFamily, System.Drawing.FontFamily>();
		private static readonly Dictionary<string, System.Drawing.Font> fonts = new Dictionary<string, System.Drawing.Font>();

		public static System.Drawing.Font GetFont(Carbon.Views.Fonts.FontFamily family, float size)
		{
			lock (lockObject)
			{
				string key = family + "|" + size;
				System.Drawing.Font font;
				if (!fonts.TryGetValue(key, out font))
				{
					font = new System.Drawing.Font(GetFamily(family), size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
					fonts.Add(key, font);
				}
				return font;
			}
		}

		private static System.Drawing.FontFamily GetFamily(Carbon.Views.Fonts.FontFamily family)
		{
			System.Drawing.FontFamily result;
			if (families.TryGetValue(family, out result))
			{
				return result;
			}
			result = System.Drawing.FontFamily.GenericSansSerif;
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, family.ToString().Replace('_', '-') + ".ttf");
			if (File.Exists(path))
			{
				try
				{
					int before = fontCollection.Families.Length;
					fontCollection.AddFontFile(path);
					if (fontCollection.Families.Length > before)
					{
						result = fontCollection.Families[fontCollection.Families.Length - 1];
					}
				}
				catch (Exception)
				{
				}
			}
			families.Add(family, result);
			return result;
		}
	}
}
