/*
 * Asks for a template name in a small modal dialog whose title follows the chosen operation. A
 * caller sets Type and TemplateName before showing the dialog. After an OK result, it reads the
 * trimmed name back from TemplateName. Pressing OK with a blank name shows a message and leaves
 * the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torvoza.Common;

namespace Torvoza.Eip
{
    public enum OperatType
    {
        NewAdd,
        Copy,
        Rename
    }

    /// <summary>
    /// 模版名称输入: the dialog in which a template's name is typed for New, Copy and Rename.
    /// </summary>
    public class OperatForm : Form
    {
        private OperatType _Type;
        private string _TemplateName = string.Empty;
        private readonly TextBox txtTemplateName = new TextBox { Location = new Point(84, 17), Width = 220 };

        public Guid ID;

        public OperatForm()
        {
            Button btnOK = new Button { Text = "确定", Location = new Point(148, 55) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(229, 55), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            this.Controls.AddRange(new Control[] { new Label { Text = "模版名称", Location = new Point(12, 20), AutoSize = true }, txtTemplateName, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(320, 92);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            // The default is set in the constructor, so the title is filled even when a caller
            // never assigns Type.
            this.Type = OperatType.NewAdd;
        }

        public OperatType Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                // The title is picked by the enum's number: NewAdd 0, Copy 1, Rename 2. A value
                // outside these throws IndexOutOfRangeException.
                this.Text = new[] { "新建模版", "复制模版", "重命名模版" }[(int)value];
            }
        }

        public string TemplateName
        {
            get { return _TemplateName; }
            set
            {
                _TemplateName = value;
                txtTemplateName.Text = value;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtTemplateName.Text.Trim() == "")
            {
                BusinessCommon.ShowMessage("模版名称不能为空", "");
                return;
            }
            // Only a non-blank name is stored. After Cancel, _TemplateName keeps whatever the
            // caller set, even if the box was edited.
            _TemplateName = txtTemplateName.Text.Trim();
            // Setting DialogResult closes the dialog when it was opened with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
