using System.Windows.Forms;

namespace Carbon.PopupWindows
{
	/// <summary>
	/// Keeps the balloon windows of the main window; the balloons are shown over Owner.
	/// </summary>
	public class PopupWindowsManager
	{
		public PopupWindowsManager(Form owner)
		{
			Owner = owner;
		}

		public Form Owner { get; private set; }
	}
}
