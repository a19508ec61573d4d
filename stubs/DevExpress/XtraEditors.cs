// Stand-in for DevExpress's message box (DevExpress is served by no registry here): a small modal
// window with the message and one button for each answer.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            DialogResult[] answers;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: answers = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: answers = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: answers = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: answers = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: answers = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                default: answers = new[] { DialogResult.OK }; break;
            }
            using (Form form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
                // The icon appears only as its name in front of the text, as in "Information: "
                // followed by the message, where DevExpress's box draws the icon's image.
                panel.Controls.Add(new Label { Text = (icon == MessageBoxIcon.None ? "" : icon + ": ") + text, AutoSize = true });
                FlowLayoutPanel buttonPanel = new FlowLayoutPanel { AutoSize = true };
                foreach (DialogResult answer in answers)
                    buttonPanel.Controls.Add(new Button { Text = answer.ToString(), DialogResult = answer });
                panel.Controls.Add(buttonPanel);
                form.Controls.Add(panel);
                int index = (int)defaultButton >> 8;
                form.AcceptButton = (Button)buttonPanel.Controls[index < answers.Length ? index : 0];
                form.ActiveControl = (Control)form.AcceptButton;
                return form.ShowDialog();
            }
        }
    }
}
