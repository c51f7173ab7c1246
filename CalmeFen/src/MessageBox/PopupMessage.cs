/*
 * Builds a styled modal message with an icon-coloured title and one or two buttons, and returns
 * which button closed it. Each button records its result in a field before closing, and Show reads
 * that field after ShowDialog returns but before the using block disposes the form.
 */
using System.Drawing;
using System.Windows.Forms;
using CalmeFen.MenuHandler;

namespace CalmeFen.MessageBox
{
    /// <summary>
    /// The tool's own small modal message dialog, in the dark style of its menus.
    /// </summary>
    public class PopupMessage : Form
    {
        public enum MessageBoxButtons { Ok, OkAbort }
        public enum MessageBoxIcons { Error, Confirmation, Warning }
        public enum MessageBoxResult { Ok, Abort }

        /// <summary>
        /// Starts as Abort, so a window closed without pressing a button reports Abort.
        /// </summary>
        private MessageBoxResult result = MessageBoxResult.Abort;

        private PopupMessage(string title, string message, MessageBoxButtons buttons, MessageBoxIcons icon)
        {
            Menus.StyleDialog(this, "PopupMessage", title);
            ClientSize = new Size(420, 230);
            Font = new Font("Consolas", 10f);

            // The title is prefixed with the icon's name in brackets, e.g. "[Warning] Title", and
            // coloured salmon for Error, khaki for Warning and light blue for Confirmation.
            Controls.Add(new Label
            {
                Name = "label_title",
                Text = "[" + icon + "] " + title,
                ForeColor = icon == MessageBoxIcons.Error ? Color.Salmon : icon == MessageBoxIcons.Warning ? Color.Khaki : Color.LightSkyBlue,
                Location = new Point(12, 10),
                Size = new Size(396, 22)
            });
            Controls.Add(new Label { Name = "label_message", Text = message, Location = new Point(12, 38), Size = new Size(396, 144) });

            // Ok sits at the right edge when alone and shifts left when Abort takes that place.
            Button ok = MenuHandler.Menus.CreateMenu(new Point(buttons == MessageBoxButtons.OkAbort ? 180 : 290, 188), "Ok", new Size(120, 30));
            ok.Click += (s, e) => { result = MessageBoxResult.Ok; Close(); };
            Controls.Add(ok);
            AcceptButton = ok;
            if (buttons == MessageBoxButtons.OkAbort)
            {
                Button abort = MenuHandler.Menus.CreateMenu(new Point(290, 188), "Abort", new Size(120, 30));
                abort.Click += (s, e) => { result = MessageBoxResult.Abort; Close(); };
                Controls.Add(abort);
                // Enter presses Ok and Escape presses Abort; an Ok-only box has no Escape binding.
                CancelButton = abort;
            }
        }

        /// <summary>
        /// Shows the message modally; closing the window without a button counts as Abort.
        /// </summary>
        public static MessageBoxResult Show(string title, string message, MessageBoxButtons buttons, MessageBoxIcons icon)
        {
            using (PopupMessage popup = new PopupMessage(title, message, buttons, icon))
            {
                popup.ShowDialog();
                return popup.result;
            }
        }
    }
}
