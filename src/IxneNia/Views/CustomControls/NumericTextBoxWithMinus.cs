using System.Windows.Forms;

namespace Carbon.IxneNia.Views.CustomControls
{
	/// <summary>
	/// A text box for whole numbers: typed keys other than digits, a minus at the start and control
	/// keys (backspace, copy, paste) are dropped.
	/// </summary>
	public class NumericTextBoxWithMinus : TextBox
	{
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			bool isMinusAtStart = e.KeyChar == '-' && SelectionStart == 0 && !Text.Substring(SelectionLength).Contains("-");
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !isMinusAtStart)
			{
				e.Handled = true;
			}
			base.OnKeyPress(e);
		}
	}
}
