using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Carbon.App;
using Carbon.Configs;

namespace Carbon.Helpers
{
	public static class Helper
	{
		/// <summary> A copy of the list (null stays null). </summary>
		public static List<string> CopyStringList(List<string> list)
		{
			return list == null ? null : new List<string>(list);
		}

		/// <summary> The comma-separated entries, trimmed; empty entries stay ("A,,B" gives three). Null or empty text gives an empty list. </summary>
		public static List<string> CsvStringToStringList(string csv)
		{
			return string.IsNullOrEmpty(csv) ? new List<string>() : csv.Split(',').Select(x => x.Trim()).ToList();
		}

		/// <summary> Equal text, ignoring case and surrounding blanks. </summary>
		public static bool StringCompare(string first, string second)
		{
			if (first == null || second == null)
			{
				return first == second;
			}
			return string.Equals(first.Trim(), second.Trim(), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary> A finished update download lies in the update folder (a ".part" file is still loading). </summary>
		public static bool HasLocalUpdateFile()
		{
			return Directory.GetFiles(AppPaths.UpdatePath)
				.Any(f => !f.EndsWith(".part", StringComparison.OrdinalIgnoreCase) && new FileInfo(f).Length > 0);
		}

		public static string GetUpdateDownloadURL()
		{
			return AppsConfig.UpdateURL;
		}

		/// <summary> A bitmap as a data URI ("data:image/png;base64,..."). </summary>
		public static string BitmapToDatastring(Bitmap bitmap, string mimeType)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				bitmap.Save(stream, ImageFormat.Png);
				return "data:" + mimeType + ";base64," + Convert.ToBase64String(stream.ToArray());
			}
		}

		/// <summary> The blank picture shown for a vehicle without pictures, as a data URI. </summary>
		public static string GetPlaceholderImageString()
		{
			using (Bitmap placeholder = new Bitmap(320, 240))
			{
				return BitmapToDatastring(placeholder, "image/png");
			}
		}
	}
}
