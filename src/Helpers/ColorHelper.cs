using System.Windows.Media;
using Carbon.Enums;

namespace Carbon.Helpers
{
	public static class ColorHelper
	{
		private static readonly Brush ParentBrush = Frozen(Color.FromRgb(220, 228, 240));
		private static readonly Brush ChildBrush = Frozen(Colors.Transparent);

		/// <summary> Background of a model entry: model groups (parents) are shaded, models are not. </summary>
		public static Brush GetColor(ModelTypeEnum type)
		{
			return type == ModelTypeEnum.Parent ? ParentBrush : ChildBrush;
		}

		private static Brush Frozen(Color color)
		{
			var brush = new SolidColorBrush(color);
			brush.Freeze();
			return brush;
		}
	}
}
