/*
 * Holds the menu label arrays and builds flat WinForms buttons for them, plus a shared dark dialog
 * style. MenuList fills a static dictionary keyed by menu label, so a caller can look up a submenu
 * by the text of the button that was clicked. CreateMenu measures the label with get_button_width
 * in the same Consolas 12pt font the button uses, then widens it. The two EventArgs types carry a
 * selected port or menu name to event handlers.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CalmeFen.MenuHandler
{
    public class Menus
    {
        // Menus definition

        public static string[] MainMenu = { "File", "Settings", "About" };
        /// <summary>
        /// The text "New Project ►" is also the dictionary key for NewProjectOptions in MenuList,
        /// so renaming one without the other breaks the submenu lookup.
        /// </summary>
        public static string[] FileMenuOptions = { "New Project ►", "Open Project", "Save", "Save As", "Close" };
        public static string[] NewProjectOptions = { "LDSU Project", "LDSBus Project" };
        public static string[] ProgrammerMenu = { "File", "LDSU", "Commands", "Firmware Update", "Settings", "About" };
        public static string[] BusProjectMenu = { "File", "LDSBus", "Commands", "Settings", "About" };

        /// <summary>
        /// Shared static state: every MenuList call rewrites the same three keys and returns this
        /// one instance, so all callers see the same dictionary.
        /// </summary>
        private static Dictionary<string, string[]> MenuLib = new Dictionary<string, string[]>();

        public static Dictionary<string, string[]> MenuList()
        {
            // Add menus to dictionary
            MenuLib["Main"] = MainMenu;
            MenuLib["File"] = FileMenuOptions;
            MenuLib["New Project ►"] = NewProjectOptions;

            return MenuLib;
        }

        public static SizeF get_button_width(string s)
        {
            SizeF maxSize = new SizeF(0, 0);

            // A 1x1 bitmap supplies a Graphics object to measure text against without needing a
            // visible control; the bitmap, graphics and font are all disposed once measuring ends.
            using (var image = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(image))
            using (var font = new System.Drawing.Font("Consolas", 12f, FontStyle.Regular, GraphicsUnit.Point, 0))
            {

                SizeF size = graphics.MeasureString(s, font);
                if (size.Width > maxSize.Width || size.Height > maxSize.Height)
                {
                    maxSize = size;
                    
                }
            }

            return maxSize;
        }

        public static Button CreateMenu(Point location, string label)
        {
            SizeF w = get_button_width(label);
            // Width is 1.5 times the measured text width, truncated to an int; for example, text
            // measured at 40.6 wide gives a 60-pixel button. Height is fixed at 30.
            int width = (int)(w.Width * 1.5);

            Button newButton = new Button
            {
                FlatAppearance = { BorderColor = Color.Gray, BorderSize = 0 },
                FlatStyle = FlatStyle.Flat,
                Font = new System.Drawing.Font("Consolas", 12f, FontStyle.Regular, GraphicsUnit.Point, 0),
                ForeColor = Color.White,
                Location = location,
                Margin = new Padding(2),
                TextAlign = ContentAlignment.MiddleCenter,
                Name = "button_" + label,
                Size = new Size(width, 30),
                TabIndex = 0,
                Text = label,
                UseVisualStyleBackColor = true,
                Visible = true
            };

            return newButton;
        }

        /// <summary>
        /// This overload takes its size from the caller instead of measuring the label, and leaves
        /// TextAlign at its default.
        /// </summary>
        public static Button CreateMenu(Point location, string label, Size s)
        {
            Button newButton = new Button
            {
                FlatAppearance = { BorderColor = Color.Gray, BorderSize = 0  },
                FlatStyle = FlatStyle.Flat,
                Font = new System.Drawing.Font("Consolas", 12f, FontStyle.Regular, GraphicsUnit.Point, 0),
                ForeColor = Color.White,
                Location = location,
                Margin = new Padding(2),
                Name = "button_" + label,
                Size = s,
                TabIndex = 0,
                Text = label,
                UseVisualStyleBackColor = true,
                Visible = true
            };
            
            return newButton;
        }

        /// <summary>
        /// The tool's dialog look: a fixed dark dialog centred on its owner, in Consolas.
        /// </summary>
        public static void StyleDialog(Form form, string name, string title)
        {
            form.Name = name;
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            // The chained assignment sets all three properties to false.
            form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
            form.BackColor = Color.FromArgb(33, 37, 43);
            form.ForeColor = Color.White;
            form.Font = new System.Drawing.Font("Consolas", 10f);
        }

    }
    public class ToolEventArgs : System.EventArgs
    {
        public string SelectedPort;
    }

    public class MenuOptionsArgs : System.EventArgs
    {
        public string SelectedMenu;
    }
}
