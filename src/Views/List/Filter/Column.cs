using System;
using System.Windows.Forms;
using Carbon.DataModel;

namespace Carbon.Views.List.Filter
{
	/// <summary>
	/// One column of a filter list: header name, width, alignment, whether it is shown and the text a
	/// filter puts into it.
	/// </summary>
	public class Column
	{
		public string Name { get; set; }
		public int Width { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public bool IsVisible { get; set; }
		public Func<FilterContainer, string> GetText { get; set; }

		public Column(string name, int width, HorizontalAlignment alignment, Func<FilterContainer, string> getText, bool isVisible = true)
		{
			Name = name;
			Width = width;
			HorizontalAlignment = alignment;
			GetText = getText;
			IsVisible = isVisible;
		}
	}
}
