using System.Windows.Forms;

namespace Carbon.Views.Browser
{
	/// <summary>
	/// The zoom entries of the details browser's context menu: each zoom item carries its percent
	/// value in Tag (or as text such as "125 %").
	/// </summary>
	public static class BrowserControlZoomManager
	{
		public const int DefaultZoom = 100;

		/// <summary>Checks the item of the zoom and unchecks the other zoom items.</summary>
		public static void SetCurrentZoom(ContextMenuStrip menu, int zoom)
		{
			SetCurrentZoom(menu.Items, zoom);
		}

		private static void SetCurrentZoom(ToolStripItemCollection items, int zoom)
		{
			foreach (ToolStripItem item in items)
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				if (menuItem == null)
				{
					continue;
				}
				int? value = GetZoom(menuItem);
				if (value.HasValue)
				{
					menuItem.Checked = value.Value == zoom;
				}
				SetCurrentZoom(menuItem.DropDownItems, zoom);
			}
		}

		/// <summary>The zoom of the clicked item; DefaultZoom when it has none.</summary>
		public static int GetSelectedZoom(ToolStripMenuItem item)
		{
			int? value = item == null ? null : GetZoom(item);
			return value ?? DefaultZoom;
		}

		private static int? GetZoom(ToolStripMenuItem item)
		{
			if (item.Tag is int)
			{
				return (int) item.Tag;
			}
			string text = item.Tag as string ?? item.Text ?? string.Empty;
			if (!text.Contains("%"))
			{
				return null;
			}
			int zoom;
			return int.TryParse(text.Replace("%", string.Empty).Replace("&", string.Empty).Trim(), out zoom) ? zoom : (int?) null;
		}
	}
}
