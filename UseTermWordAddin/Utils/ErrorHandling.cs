/*
 * Shows a modal error message box with the localized text of the given string, an OK button, and
 * the localized Error resource as its caption.
 */
using System.Windows.Forms;
using Rallavik.UseTerm.Common.Localization.Interfaces;


namespace UseTermWordAddin.Utils
{
    public class ErrorHandling
    {
        public static void ShowErrorDialog(IMultilingualString mlString)
        {
            MessageBox.Show(mlString.ToString(), Properties.MLResources.Error.ToString(), MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }
    }
}
