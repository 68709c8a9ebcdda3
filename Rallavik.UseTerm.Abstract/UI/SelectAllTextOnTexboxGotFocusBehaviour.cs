/*
 * Makes a text box select all its text whenever it gets focus.
 */
using System.Windows.Forms;

namespace Rallavik.UseTerm.Abstract.UI
{
	public static class SelectAllTextOnTexboxGotFocusBehaviour
	{
		public static void Attach(TextBox textBox)
		{
			textBox.GotFocus += (sender, args) => textBox.SelectAll();
		}
	}
}
