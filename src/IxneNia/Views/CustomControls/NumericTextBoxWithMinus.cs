using System.Windows.Forms;

namespace Carbon.IxneNia.Views.CustomControls
{
	/// <summary>
	/// A text box that takes digits and one leading minus sign only; control keys (backspace, copy) pass.
	/// </summary>
	public class NumericTextBoxWithMinus : TextBox
	{
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			bool isMinus = e.KeyChar == '-' && SelectionStart == 0 && !Text.Substring(SelectionLength).Contains("-");
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !isMinus)
			{
				e.Handled = true;
			}
			base.OnKeyPress(e);
		}
	}
}
