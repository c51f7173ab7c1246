/*
 * Keeps a map from bus ids to device memory images and a parallel map of their states, fills both
 * from a saved project or a bus scan, and lists them through a state filter. Scan and Open write
 * Devices and States together, so every listed id has a state. RefreshList rebuilds the rows from
 * the two maps and tags each row with its id byte. Selecting one row rereads that device, unless
 * it is offline, and shows it in the detail view. Menu entries arrive through RunOption, which
 * either scans or raises a command for the first picked row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CalmeFen.LDSUProject;
using CalmeFen.MenuHandler;
using LDSBuslib.EEPROM;
using LDSBuslib.LDSObjectList;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;

namespace CalmeFen.LDSBusProject
{
    /// <summary>
    /// The LDSBus project's view: the devices found on the bus, filtered by their state, and the
    /// picked device's identity and I2C parts. Its LDSBus menu scans the bus; its Commands menu
    /// raises CommandEventHandler for the picked device.
    /// </summary>
    public class BusProjectView : ProjectView
    {
        public static readonly string[] LDSBusMenu = { "Scan" };

        /// <summary>
        /// Sorted by id, so both the list and the saved project come out in ascending id order.
        /// States must hold a key for every id here, because RefreshList and UpdateDevice read it
        /// without checking.
        /// </summary>
        public readonly SortedDictionary<byte, EEPROMStruct> Devices = new SortedDictionary<byte, EEPROMStruct>();
        public readonly Dictionary<byte, DeviceListState_e> States = new Dictionary<byte, DeviceListState_e>();

        private readonly ComboBox comboBox_filter = new ComboBox { Name = "comboBox_filter", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ListView listView_devices = new ListView { Name = "listView_devices", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = true, HideSelection = false };
        private readonly DeviceView device = new DeviceView();

        public BusProjectView()
        {
            Name = "BusProjectView";
            Panel left = new Panel { Dock = DockStyle.Left, Width = 540 };
            // The filter offers every state except notfound and starts at all.
            foreach (DeviceListState_e state in Enum.GetValues(typeof(DeviceListState_e)))
                if (state != DeviceListState_e.notfound)
                    comboBox_filter.Items.Add(state);
            comboBox_filter.SelectedItem = DeviceListState_e.all;
            comboBox_filter.SelectedIndexChanged += (s, e) => RefreshList();
            listView_devices.Columns.Add("ID", 40);
            listView_devices.Columns.Add("Product name", 200);
            listView_devices.Columns.Add("Type", 220);
            listView_devices.Columns.Add("State", 70);
            listView_devices.SelectedIndexChanged += ListView_devices_SelectedIndexChanged;
            left.Controls.Add(listView_devices);
            left.Controls.Add(comboBox_filter);
            Controls.Add(device);
            Controls.Add(left);
        }

        public override string[] MenuBar => Menus.BusProjectMenu;

        public override string[] MenuOptions(string menu)
        {
            // Any other menu gives null, so MainApp falls back to its shared menu list.
            return menu == "LDSBus" ? LDSBusMenu : menu == "Commands" ? CommandMenu : null;
        }

        public override bool RunOption(string option)
        {
            if (option == "Scan")
            {
                Scan();
                return true;
            }
            // Entries that are not commands return false, for MainApp to handle. A command with no
            // row picked is accepted but does nothing; with several rows picked, only the first
            // row's id is sent.
            if (!CommandMenu.Contains(option))
                return false;
            if (listView_devices.SelectedItems.Count > 0)
                RaiseCommand(option, (byte)listView_devices.SelectedItems[0].Tag);
            return true;
        }

        /// <summary>
        /// Opens the port if needed and selects each id in turn, reading the memory of each device
        /// that answers. A device of the project that no longer answers shows offline; one that
        /// was not in the project before shows new. The picked devices stay picked, the details
        /// shown afresh.
        /// </summary>
        public bool Scan()
        {
            if (!OpenBus())
                return false;
            // Records whether the project already held devices. On a first scan every device that
            // answers is online; on later scans, ids not seen before are marked new_dev.
            bool known = Devices.Count > 0;
            Cursor = Cursors.WaitCursor;
            List<byte> found = new List<byte>();
            // Covers ids 1 to 247, the same range the LDSU view's id box allows. Example: a
            // project opened with ids 3 and 5 (both offline) that scans and finds 3 and 9 ends
            // with 3 online, 9 new_dev and 5 offline.
            for (int id = 1; id <= 247; id++)
            {
                try
                {
                    Devices[(byte)id] = Master.ReadEEPROM(Bus, (byte)id);
                    States[(byte)id] = known && !States.ContainsKey((byte)id) ? DeviceListState_e.new_dev : DeviceListState_e.online;
                    found.Add((byte)id);
                }
                catch (IOException)
                {
                    // Only ids already known are marked offline; unknown ids that stay silent add
                    // nothing.
                    if (Devices.ContainsKey((byte)id))
                        States[(byte)id] = DeviceListState_e.offline;
                }
            }
            Cursor = Cursors.Default;
            // The picked ids are taken before RefreshList clears the rows, then reselected by
            // their tags.
            byte[] picked = SelectedDevices();
            RefreshList();
            foreach (ListViewItem item in listView_devices.Items)
                if (picked.Contains((byte)item.Tag))
                    item.Selected = true;
            if (found.Count == 0)
                Popup(Messages.LDSMessages.LDSBUS_NO_DEVICE_FOUND);
            // True when at least one device answered.
            return found.Count > 0;
        }

        public override void Save(string path)
        {
            using (XmlWriter writer = ProjectFile.Create(path))
            {
                writer.WriteStartElement("ldsbusproj");
                writer.WriteElementString("port", Port);
                foreach (EEPROMStruct image in Devices.Values)
                    ProjectFile.WriteLDSU(writer, image);
                writer.WriteEndElement();
            }
        }

        public override EEPROMStruct DeviceImage(byte id) => Devices[id];

        /// <summary>
        /// Row tags hold the id bytes, returned in list order.
        /// </summary>
        public override byte[] SelectedDevices() => listView_devices.SelectedItems.Cast<ListViewItem>().Select(i => (byte)i.Tag).ToArray();

        public override void UpdateDevice(byte id, EEPROMStruct image)
        {
            Devices[id] = image;
            // The id must already be in States. The detail view shows the new image, flagged
            // offline when the device is.
            device.ShowDevice(image, States[id] == DeviceListState_e.offline);
        }

        /// <summary>
        /// Lists the devices of a saved LDSBus project, offline until the bus is scanned.
        /// </summary>
        public void Open(XmlElement project)
        {
            Port = project.SelectSingleNode("port")?.InnerText;
            foreach (XmlNode ldsuproj in project.SelectNodes("ldsuproj"))
            {
                EEPROMStruct image = ProjectFile.ReadLDSU(ldsuproj);
                // The key comes from the image's own device id, so two images with the same id
                // keep only the later one.
                byte id = new Extractor(image).GetDID();
                Devices[id] = image;
                States[id] = DeviceListState_e.offline;
            }
            RefreshList();
        }

        /// <summary>
        /// Lists the devices whose state the filter shows.
        /// </summary>
        private void RefreshList()
        {
            // With any filter other than all, only devices in exactly that state are listed.
            DeviceListState_e filter = (DeviceListState_e)comboBox_filter.SelectedItem;
            listView_devices.Items.Clear();
            foreach (KeyValuePair<byte, EEPROMStruct> device in Devices)
            {
                if (filter != DeviceListState_e.all && States[device.Key] != filter)
                    continue;
                Extractor extractor = new Extractor(device.Value);
                ushort type = extractor.GetObjectType();
                // The columns are the id, the product name cut at its first NUL, the type as four
                // hex digits plus its ObjectList name, and the state. A type value with no
                // ObjectList name shows only its hex.
                listView_devices.Items.Add(new ListViewItem(new[]
                {
                    device.Key.ToString(),
                    Converter.GetDFName(extractor.GetProductName()).Split('\0')[0],
                    "0x" + type.ToString("X4") + " " + Enum.GetName(typeof(ObjectList), type),
                    States[device.Key].ToString()
                }) { Tag = device.Key, Name = "device_" + device.Key });
            }
        }

        private void ListView_devices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a single selection updates the details; picking several rows leaves them as
            // they were.
            if (listView_devices.SelectedItems.Count == 1)
                Device_Selected(this, new BusProjectEventArgs { SelectedDevice = (byte)listView_devices.SelectedItems[0].Tag, MouseClick = true });
        }

        /// <summary>
        /// Reads the picked device's memory, unless it is offline, and shows it; a device that
        /// does not answer is marked offline and its last image is shown.
        /// </summary>
        private void Device_Selected(object sender, BusProjectEventArgs e)
        {
            // Offline devices are not asked again; their stored image is shown instead.
            bool offline = States[e.SelectedDevice] == DeviceListState_e.offline;
            if (!offline)
            {
                try
                {
                    Devices[e.SelectedDevice] = Master.ReadEEPROM(Bus, e.SelectedDevice);
                }
                catch (IOException)
                {
                    offline = true;
                    States[e.SelectedDevice] = DeviceListState_e.offline;
                    // Updates the State cell of the one picked row in place, because rebuilding
                    // the list would drop the selection.
                    listView_devices.SelectedItems[0].SubItems[3].Text = DeviceListState_e.offline.ToString();
                    Popup(Messages.LDSMessages.LDSBUS_DEVICE_NOT_RESPONDING);
                }
            }
            ShowDevice(new DeviceViewArgs { SelectedDevice = e.SelectedDevice, offstatus = offline });
        }

        private void ShowDevice(DeviceViewArgs e)
        {
            device.ShowDevice(Devices[e.SelectedDevice], e.offstatus);
        }
    }
}
