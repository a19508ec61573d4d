/*
 * Shows a message in DevExpress's XtraMessageBox with one OK button as the default; the
 * two-argument form uses the information icon.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Torvoza.Common
{
    public static class BusinessCommon
    {
        public static void ShowMessage(string text, string caption)
        {
            ShowMessage(text, caption, MessageBoxIcon.Information);
        }

        public static void ShowMessage(string text, string caption, MessageBoxIcon icon)
        {
            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
        }
    }
}
