/*
 * Modal text prompt, either single-line or, when multiline is set, a 150-px scrolling box; Answer
 * holds the trimmed text for reading after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CalmeFen.MenuHandler
{
    /// <summary>
    /// Asks for a text (a report, an address); Ok closes it with DialogResult.OK.
    /// </summary>
    public class TextPromptForm : Form
    {
        private readonly TextBox textBox_answer = new TextBox { Name = "textBox_answer", Location = new Point(12, 34), Size = new Size(456, 24) };

        public string Answer => textBox_answer.Text.Trim();

        public TextPromptForm(string title, string prompt, bool multiline)
        {
            Menus.StyleDialog(this, "TextPromptForm", title);
            if (multiline)
            {
                textBox_answer.Multiline = true;
                textBox_answer.ScrollBars = ScrollBars.Vertical;
                textBox_answer.Height = 150;
            }
            // Height follows the box: a multiline box ends at 34 + 150 = 184, giving a 236 client
            // height with room for the Ok button below it.
            ClientSize = new Size(480, textBox_answer.Bottom + 52);
            Controls.Add(new Label { Text = prompt, Location = new Point(12, 10), AutoSize = true });
            Controls.Add(textBox_answer);
            Button ok = Menus.CreateMenu(new Point(348, textBox_answer.Bottom + 12), "Ok", new Size(120, 30));
            // No Cancel button exists; closing the window instead returns DialogResult.Cancel, so
            // the result must be checked before Answer is used.
            ok.DialogResult = DialogResult.OK;
            Controls.Add(ok);
        }
    }
}
