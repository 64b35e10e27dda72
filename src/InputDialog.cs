/*
 * Shows a form that asks for a distance and parses the typed text as a double into the public
 * contactLen field. The dialog reports OK only after a successful parse, while Cancel or Esc close
 * it through the Cancel button's DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProteinInsightPlugin
{
    // 输入接触距离的对话框
    public class InputDialog : Form
    {
        // 接触距离（Å）
        public double contactLen;

        private TextBox textBox = new TextBox { Location = new Point(150, 12), Width = 80 };

        public InputDialog()
        {
            Text = "Find Contact Surface";
            ClientSize = new Size(245, 80);

            Label label = new Label { Text = "Contact distance (Å):", Location = new Point(12, 15), AutoSize = true };
            Button ok = new Button { Text = "OK", Location = new Point(74, 45) };
            // Only Cancel carries a DialogResult, so a click on it closes a modal dialog by
            // itself; OK closes it only when OK_Click sets the result.
            Button cancel = new Button { Text = "Cancel", Location = new Point(155, 45), DialogResult = DialogResult.Cancel };
            ok.Click += OK_Click;

            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { label, textBox, ok, cancel });
        }

        // 不是数字时提示，对话框保持打开
        private void OK_Click(object sender, EventArgs e)
        {
            // TryParse uses the current culture, so "4.5" may fail where the decimal separator is
            // a comma; on failure contactLen is left at 0.
            if (!double.TryParse(textBox.Text, out contactLen))
            {
                MessageBox.Show("Enter the contact distance as a number.");
                return;
            }

            // Setting DialogResult on a form shown modally closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
