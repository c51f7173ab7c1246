/*
 * Builds the main window as a menu bar panel over a content panel that holds at most one project
 * view, and routes every menu click either to the open view or to its own handlers. Menu lookup
 * asks the view first and then the shared list. Drop-downs are stacked by level in dropDowns, so a
 * click at one level closes everything deeper. Opening a project gives the view the remembered
 * port and power option and subscribes RunCommand, through which per-device commands such as Test,
 * Calibrate and Report come back to run on the view's bus with its device images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CalmeFen.Calibration;
using CalmeFen.LDSBusProject;
using CalmeFen.LDSUCommand;
using CalmeFen.LDSUProject;
using CalmeFen.MenuHandler;
using CalmeFen.Messages;
using CalmeFen.Support;
using CalmeFen.TestUtilis;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;

namespace CalmeFen
{
    /// <summary>
    /// The main window: a dark bar of flat menu buttons over the open project's view. A bar
    /// button with options opens them in a drop-down; an option that names another menu opens
    /// that menu beside it; any other option is handled by MenuOption_Selected.
    /// </summary>
    public partial class MainApp : Form
    {
        /// <summary>
        /// Shared by the form, the bar and the drop-downs so they read as one surface.
        /// </summary>
        private static readonly Color MenuColor = Color.FromArgb(33, 37, 43);

        /// <summary>
        /// Maps each menu name to its options; Main is the bar shown while no project is open.
        /// </summary>
        private readonly Dictionary<string, string[]> menuList = Menus.MenuList();
        private readonly Panel menuBar = new Panel { Name = "panel_menu", Dock = DockStyle.Top, Height = 34, BackColor = MenuColor };
        private readonly Panel content = new Panel { Name = "panel_content", Dock = DockStyle.Fill, BackColor = Color.FromArgb(24, 29, 40), AutoScroll = true };
        /// <summary>
        /// Open drop-downs, indexed by level: level 0 hangs under the bar, and level n+1 opens
        /// beside level n.
        /// </summary>
        private readonly List<Panel> dropDowns = new List<Panel>();

        /// <summary>
        /// Kept across projects and copied into each newly opened view's bus.
        /// </summary>
        private string port = "";
        private PowerOptions_e power = PowerOptions_e.PortPower;
        /// <summary>
        /// Null while no project is open; ProjectMenuOptions and ProjectMenuOption check it before
        /// use.
        /// </summary>
        private ProjectView project;

        public MainApp()
        {
            Name = "MainApp";
            Text = Application.ProductName;
            ClientSize = new Size(1100, 700);
            BackColor = MenuColor;
            Controls.Add(content);
            Controls.Add(menuBar);
            // A click on the empty content area closes every drop-down.
            content.Click += (s, e) => CloseDropDowns(0);
            ShowMenuBar(menuList["Main"]);
        }

        /// <summary>
        /// Replaces the bar's buttons with one per entry.
        /// </summary>
        private void ShowMenuBar(string[] entries)
        {
            CloseDropDowns(0);
            menuBar.Controls.Clear();
            // Buttons run left to right with a 2-pixel gap: widths 80 and 100 give left edges 4
            // and 86, and 188 for a third button.
            int x = 4;
            foreach (string entry in entries)
            {
                Button button = Menus.CreateMenu(new Point(x, 2), entry);
                // button is declared inside the loop, so each handler captures its own button.
                button.Click += (s, e) => MenuBar_Click(button);
                menuBar.Controls.Add(button);
                x += button.Width + 2;
            }
        }

        private void MenuBar_Click(Button button)
        {
            CloseDropDowns(0);
            string[] options = MenuOptions(button.Text);
            // An entry with no options runs at once; otherwise its options open under it at level
            // 0.
            if (options == null)
                MenuOption_Selected(button, new MenuOptionsArgs { SelectedMenu = button.Text });
            else
                OpenDropDown(new Point(button.Left, menuBar.Bottom), options, 0);
        }

        /// <summary>
        /// The options of a menu: the project view's own menus first, then the shared list.
        /// </summary>
        private string[] MenuOptions(string menu)
        {
            // The view goes first, so its menu of a given name hides the shared one. TryGetValue
            // leaves null when neither has it.
            string[] options = ProjectMenuOptions(menu);
            if (options == null)
                menuList.TryGetValue(menu, out options);
            return options;
        }

        private void OpenDropDown(Point location, string[] options, int level)
        {
            // The width is the widest text measure times 1.2, plus 10, and each row takes 32
            // pixels. For example, three options whose widest text measures 100 give a 130 by 100
            // panel. options must not be empty, because Max throws on an empty sequence.
            int width = (int)options.Max(o => Menus.get_button_width(o).Width * 1.2) + 10;
            Panel dropDown = new Panel { Name = "panel_dropdown" + level, Location = location, BackColor = MenuColor, Size = new Size(width, options.Length * 32 + 4) };
            for (int i = 0; i < options.Length; i++)
            {
                Button button = Menus.CreateMenu(new Point(2, 2 + i * 32), options[i], new Size(width - 4, 30));
                button.TextAlign = ContentAlignment.MiddleLeft;
                button.Click += (s, e) => DropDown_Click(button, level);
                dropDown.Controls.Add(button);
            }
            dropDowns.Add(dropDown);
            // Added to the form rather than to content and brought to the front, so it overlays
            // the project view.
            Controls.Add(dropDown);
            dropDown.BringToFront();
        }

        private void DropDown_Click(Button button, int level)
        {
            // Closes only deeper levels, so moving between siblings swaps their submenus while
            // this level stays open.
            CloseDropDowns(level + 1);
            string[] options = MenuOptions(button.Text);
            if (options != null)
            {
                Panel parent = (Panel)button.Parent;
                // A submenu opens at its parent's right edge, level with the clicked button.
                OpenDropDown(new Point(parent.Right, parent.Top + button.Top), options, level + 1);
                return;
            }
            // A final entry closes all drop-downs before it runs.
            CloseDropDowns(0);
            MenuOption_Selected(button, new MenuOptionsArgs { SelectedMenu = button.Text });
        }

        private void CloseDropDowns(int fromLevel)
        {
            // Removes panels from the top of the stack down. A fromLevel of 0 closes them all, and
            // each removed panel is disposed along with its buttons.
            while (dropDowns.Count > fromLevel)
            {
                Panel last = dropDowns[dropDowns.Count - 1];
                dropDowns.Remove(last);
                Controls.Remove(last);
                last.Dispose();
            }
        }

        /// <summary>
        /// Runs the picked menu entry.
        /// </summary>
        private void MenuOption_Selected(object sender, MenuOptionsArgs e)
        {
            // The view gets first refusal, so an entry it takes never reaches the cases below.
            if (ProjectMenuOption(e.SelectedMenu))
                return;
            switch (e.SelectedMenu)
            {
                case "About":
                    MessageBox.PopupMessage.Show("About", Application.ProductName + Environment.NewLine + "Version " + Application.ProductVersion,
                        MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Confirmation);
                    break;
                case "Settings":
                    // Opens with the current port and power; Settings_PortSelected takes the
                    // choice.
                    using (PortSettingsForm settings = new PortSettingsForm(port, power))
                    {
                        settings.PortSelected += Settings_PortSelected;
                        settings.ShowDialog(this);
                    }
                    break;
                case "LDSU Project":
                    OpenProject(new LDSUProjectView());
                    break;
                case "LDSBus Project":
                    OpenProject(new BusProjectView());
                    break;
                case "Open Project":
                    using (OpenFileDialog pick = new OpenFileDialog { Filter = ProjectFilter })
                        if (pick.ShowDialog(this) == DialogResult.OK)
                            OpenProjectFile(pick.FileName);
                    break;
                case "Save":
                    // A project not yet saved has no FilePath and goes through Save As.
                    if (project != null && project.FilePath != null)
                        project.Save(project.FilePath);
                    else
                        MenuOption_Selected(sender, new MenuOptionsArgs { SelectedMenu = "Save As" });
                    break;
                case "Save As":
                    if (project == null)
                        break;
                    // The save filter follows the view type, so the extension matches the root
                    // element that view writes.
                    using (SaveFileDialog pick = new SaveFileDialog { Filter = project is LDSUProjectView ? "LDSU project|*.ldsuproj" : "LDSBus project|*.ldsbusproj" })
                        if (pick.ShowDialog(this) == DialogResult.OK)
                            SaveProject(pick.FileName);
                    break;
                case "Close":
                    // With no project open, Close closes the main window.
                    if (!CloseProject())
                        Close();
                    break;
            }
        }

        private const string ProjectFilter = "Projects|*.ldsuproj;*.ldsbusproj|All files|*.*";

        /// <summary>
        /// Shows a project's view and its menu bar in place of the open one.
        /// </summary>
        private void OpenProject(ProjectView view)
        {
            // The old view is disposed before the new one takes over.
            CloseProject();
            project = view;
            project.Port = port;
            // Port and power are copied onto the view so its bus uses the settings chosen before
            // the view existed.
            project.Bus.PowerOption = power;
            // Commands the view raises come back to RunCommand.
            project.CommandEventHandler += RunCommand;
            view.Dock = DockStyle.Fill;
            content.Controls.Add(view);
            ShowMenuBar(view.MenuBar);
        }

        /// <summary>
        /// Opens an LDSU or LDSBus project file; a file that is not one says so.
        /// </summary>
        public void OpenProjectFile(string path)
        {
            try
            {
                // Load rejects files whose root is neither ldsuproj nor ldsbusproj, so the else
                // branch here means ldsbusproj.
                XmlElement root = ProjectFile.Load(path);
                if (root.Name == "ldsuproj")
                {
                    // The image is read before any view is made, so a bad LDSU file leaves the
                    // current project open.
                    EEPROMStruct image = ProjectFile.ReadLDSU(root);
                    LDSUProjectView view = new LDSUProjectView();
                    OpenProject(view);
                    view.Open(image);
                }
                else
                {
                    BusProjectView view = new BusProjectView();
                    OpenProject(view);
                    // Here the view is already shown when Open reads its devices, so a bad device
                    // entry leaves this new view open with no FilePath.
                    view.Open(root);
                }
                // Reached only when loading succeeded, so Save can reuse the path.
                project.FilePath = path;
            }
            catch (Exception e) when (e is InvalidDataException || e is IOException || e is UnauthorizedAccessException)
            {
                // Shows file and data errors; other exceptions pass to the caller.
                MessageBox.PopupMessage.Show("Error", e.Message, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
            }
        }

        public void SaveProject(string path)
        {
            // Errors from Save are not caught here, and FilePath is set only after Save returns.
            project.Save(path);
            project.FilePath = path;
        }

        /// <summary>
        /// Closes the open project; false when none is open.
        /// </summary>
        private bool CloseProject()
        {
            if (content.Controls.Count == 0)
                return false;
            // Copied to a list first, since disposing a control removes it from its parent's
            // collection during the loop.
            foreach (Control view in content.Controls.Cast<Control>().ToList())
                view.Dispose();
            content.Controls.Clear();
            project = null;
            // Returns to the Main bar, which also closes any open drop-downs.
            ShowMenuBar(menuList["Main"]);
            return true;
        }

        /// <summary>
        /// The open project view's menu options, or null when it has none of that name.
        /// </summary>
        private string[] ProjectMenuOptions(string menu) => project?.MenuOptions(menu);

        /// <summary>
        /// Lets the open project view run an entry; false when it does not take it.
        /// </summary>
        private bool ProjectMenuOption(string option) => project != null && project.RunOption(option);

        /// <summary>
        /// The port picked in Settings; an open bus project closes its port and opens the new
        /// one at its next scan.
        /// </summary>
        private void Settings_PortSelected(object sender, ToolEventArgs e)
        {
            port = e.SelectedPort;
            // sender must be the PortSettingsForm, whose PowerOption is read.
            power = ((PortSettingsForm)sender).PowerOption;
            if (project != null)
            {
                // Exit drops the view's current connection. The new port and power take effect
                // when the view next opens its bus.
                project.Bus.Exit();
                project.Port = port;
                project.Bus.PowerOption = power;
            }
        }

        /// <summary>
        /// Tests the picked device by its type, or several picked devices of one type together;
        /// a report that comes back is shown in the report window.
        /// </summary>
        private void Test(LDSBusInterface bus)
        {
            // Unlike the other commands, Test works on all picked devices, not just the one named
            // in the event.
            byte[] picked = project.SelectedDevices();
            if (picked.Length == 0)
                return;
            // Keyed and sorted by id, with each image read live or taken from the project's copy.
            // Example: picking 7 and 4 of one type gives the dictionary {4, 7} and runs the
            // multi-device test.
            SortedDictionary<byte, EEPROMStruct> images = new SortedDictionary<byte, EEPROMStruct>(picked.ToDictionary(id => id, id => CurrentImage(bus, id)));
            // Devices of more than one object type are refused before any test runs.
            if (images.Values.Select(i => new Extractor(i).GetObjectType()).Distinct().Count() > 1)
            {
                MessageBox.PopupMessage.Show("Error", LDSMessages.TEST_ONE_TYPE, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
                return;
            }
            try
            {
                string report = images.Count == 1 ? Utility.LDSTest(images.Values.First(), bus) : Utility.LDSTest(images, bus);
                // A null report shows nothing.
                if (report != null)
                    DeviceReportForm.Show("Test", report);
            }
            catch (IOException ex)
            {
                MessageBox.PopupMessage.Show("Error", ex.Message, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
            }
        }

        /// <summary>
        /// The device's memory image as it stands on the device, or as the project last held it
        /// when the device does not answer.
        /// </summary>
        private EEPROMStruct CurrentImage(LDSBusInterface bus, byte id)
        {
            try
            {
                return LDSBuslib.Protocol.Master.ReadEEPROM(bus, id);
            }
            catch (IOException)
            {
                // In the LDSU view this returns its single image, whatever the id.
                return project.DeviceImage(id);
            }
        }

        /// <summary>
        /// Opens an IO controller's application form with the application image read from it
        /// (the 128-byte block at its calibration record), and writes the image Update builds
        /// back to it.
        /// </summary>
        private void OpenApplication(LDSBusInterface bus, byte id)
        {
            try
            {
                EEPROMStruct image = LDSBuslib.Protocol.Master.ReadEEPROM(bus, id);
                // Only devices of the TestConnection object type are taken as IO controllers here.
                if (new Extractor(image).GetObjectType() != (ushort)LDSBuslib.LDSObjectList.ObjectList.TestConnection)
                {
                    MessageBox.PopupMessage.Show("Error", LDSMessages.APPLICATION_NOT_IO_CONTROLLER, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
                    return;
                }
                using (ApplicationType.IOControllerApplicationForm form = new ApplicationType.IOControllerApplicationForm(LDSBuslib.Misc.Converter.ObjectToByteArray(image.Calibration), bus, id))
                {
                    // Cancelling writes nothing to the device.
                    if (form.ShowDialog(this) != DialogResult.OK)
                        return;
                    // Only the calibration record changes; the rest of the image is written back
                    // as it was read.
                    image.Calibration = LDSBuslib.Misc.Converter.ByteArrayToStruct<CalibrationInfo>(form.ApplicationData);
                }
                LDSBuslib.Protocol.Master.WriteEEPROM(bus, id, image);
                // Keeps the project's copy in step with the device.
                project.UpdateDevice(id, image);
                MessageBox.PopupMessage.Show("Information", LDSMessages.APPLICATION_WRITTEN, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Confirmation);
            }
            catch (IOException ex)
            {
                MessageBox.PopupMessage.Show("Error", ex.Message, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
            }
        }

        /// <summary>
        /// Calibrates the device by its type and writes the new record to it, then shows the
        /// record; a type with no calibration, or an abandoned one, leaves the device as it is.
        /// </summary>
        private void Calibrate(LDSBusInterface bus, byte id)
        {
            // Starts from the project's stored image, not from a fresh read of the device.
            EEPROMStruct image = project.DeviceImage(id);
            // The form counter is taken before and compared after, which tells whether a
            // calibration form was shown at all.
            int opened = CalibrationForm.Opened;
            EEPROMStruct calibrated = LDSUCalibration.Calibrate(bus, image);
            byte[] record = LDSBuslib.Misc.Converter.ObjectToByteArray(calibrated.Calibration);
            // The records are compared as bytes, and an unchanged record means nothing is written.
            // If no form opened, the message is CALIBRATION_NONE; if a form ended with the same
            // record, it is CALIBRATION_UNCHANGED.
            if (record.SequenceEqual(LDSBuslib.Misc.Converter.ObjectToByteArray(image.Calibration)))
            {
                MessageBox.PopupMessage.Show("Information", CalibrationForm.Opened == opened ? LDSMessages.CALIBRATION_NONE : LDSMessages.CALIBRATION_UNCHANGED,
                    MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Warning);
                return;
            }
            try
            {
                LDSBuslib.Protocol.Master.WriteEEPROM(bus, id, calibrated);
                project.UpdateDevice(id, calibrated);
                MessageBox.PopupMessage.Show("Information", LDSMessages.CALIBRATION_WRITTEN + Environment.NewLine + CalibrationRecord.Describe(calibrated.Calibration),
                    MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Confirmation);
            }
            catch (IOException ex)
            {
                MessageBox.PopupMessage.Show("Error", ex.Message, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
            }
        }

        /// <summary>
        /// Runs a per-device command of the open project on its bus, opened first, with the
        /// picked device's memory image.
        /// </summary>
        private void RunCommand(object sender, CommandEventArgs e)
        {
            // A bus that cannot be opened ends the command silently here.
            if (!project.OpenBus())
                return;
            LDSBusInterface bus = project.Bus;
            // Commands not listed here do nothing.
            switch (e.Command)
            {
                case "Calibrate":
                    Calibrate(bus, e.SelectedDevice);
                    break;
                case "Test":
                    Test(bus);
                    break;
                case "Application":
                    OpenApplication(bus, e.SelectedDevice);
                    break;
                case "Bridge adapter calibration":
                    Utility.BridgeAdaptorCailibration(project.DeviceImage(e.SelectedDevice), bus);
                    break;
                case "Update register":
                    using (TextPromptForm ask = new TextPromptForm("Update register", "New Modbus address of the sensor (1 to 247)", false))
                    {
                        if (ask.ShowDialog(this) != DialogResult.OK)
                            break;
                        // TryParse rejects text outside 0 to 255, and the range check then narrows
                        // it: 300 fails the parse, 248 and 0 fail the check, and 17 passes.
                        if (!byte.TryParse(ask.Answer, out byte address) || address < 1 || address > 247)
                        {
                            MessageBox.PopupMessage.Show("Error", LDSMessages.MODBUS_ADDRESS_INVALID, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
                            break;
                        }
                        Utility.BridgeAdaptorUpdateRegister(project.DeviceImage(e.SelectedDevice), bus, address);
                    }
                    break;
                case "Report":
                    using (TextPromptForm ask = new TextPromptForm("Report", "What is wrong with the device? (may be left empty)", true))
                    {
                        if (ask.ShowDialog(this) != DialogResult.OK)
                            break;
                        try
                        {
                            // An empty answer uses the overload without a description.
                            if (ask.Answer.Length > 0)
                                BELMEMEXSupport.ReportDevice(bus, e.SelectedDevice, ask.Answer);
                            else
                                BELMEMEXSupport.ReportDevice(bus, e.SelectedDevice);
                        }
                        catch (Exception ex)
                        {
                            // Any failure of the report, not only bus errors, is shown here.
                            MessageBox.PopupMessage.Show("Error", ex.Message, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
                        }
                    }
                    break;
            }
        }
    }
}
