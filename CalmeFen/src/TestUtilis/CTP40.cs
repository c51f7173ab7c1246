/*
 * A Windows Forms test screen that holds state for talking to a device over an LDS bus: a bus
 * interface, an EEPROM structure, a sensor template, metadata, a worker thread, two timers and
 * many byte-sized configuration values for LEDs, buttons, touch timing and power modes. Field
 * initializers create the bus interface and EEPROM structure first. The constructor then builds
 * the controls and only after that creates the sensor template and metadata and rewrites two
 * colour lists as percentages. WndProc inspects hotkey messages but lets every message, hotkey or
 * not, reach the base form handler.
 */
using System;
using System.Windows.Forms;
using System.IO.Compression;
using LDSBuslib.UDS;
using LDSBuslib.Interface;
using System.Threading;
using System.Timers;

namespace CalmeFen.TestUtilis
{
    public partial class CTP40 : Form
    {
        /// <summary>
        /// Thread reference kept as a field; it is null until something assigns it, so code that
        /// touches it must check that it has been created.
        /// </summary>
        Thread _ldsSensorThread;
        /// <summary>
        /// Field initializers run before the constructor body, so this interface and the EEPROM
        /// structure below already exist when InitializeComponent runs.
        /// </summary>
        LDSBusInterface _ldsbusInterface = new LDSBusInterface();
        LDSBuslib.EEPROM.EEPROMStruct m_eepromstruct = new LDSBuslib.EEPROM.EEPROMStruct();
        /// <summary>
        /// Marked volatile because this flag can be read and written from more than one thread (the
        /// worker thread and timer callbacks), and volatile makes each read see the latest write
        /// instead of a cached value.
        /// </summary>
        volatile bool eepromupdateflag = false;
        /// <summary>
        /// Written as System.Timers.Timer because both System.Windows.Forms and System.Timers are
        /// imported and each defines a Timer type, so the short name alone would be ambiguous.
        /// </summary>
        System.Timers.Timer EEPROMtimer = new System.Timers.Timer();
        /// <summary>
        /// When its SynchronizingObject is not set, a System.Timers.Timer raises Elapsed on a
        /// thread-pool thread, so any handler that updates controls on this form has to marshal
        /// back to the UI thread with Invoke or BeginInvoke.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer();
        byte led_state = 1;
        bool toggle = true;

        /// <summary>
        /// Device ID and object type start at their default of 0 until assigned.
        /// </summary>
        byte devID;
        ushort objType;
        /// <summary>
        /// Enable switches are stored as bytes rather than bools and all start at 0.
        /// </summary>
        byte PROXIMITY_EN = 0;
        byte CAPSENSE_POWER_EN = 0;
        byte BUZZER_EN = 0;
        byte LED_DRIVER_EN = 0;
        /// <summary>
        /// Seven colour channels numbered 0 to 6, each paired with the brightness channel of the
        /// same number below; keep the two sets the same length when adding a channel.
        /// </summary>
        byte LED_COLOR_CHANNEL0 = 0;
        byte LED_COLOR_CHANNEL1 = 0;
        byte LED_COLOR_CHANNEL2 = 0;
        byte LED_COLOR_CHANNEL3 = 0;
        byte LED_COLOR_CHANNEL4 = 0;
        byte LED_COLOR_CHANNEL5 = 0;
        byte LED_COLOR_CHANNEL6 = 0;
        byte LED_BRIGHTNESS_CHANNEL0 = 0;
        byte LED_BRIGHTNESS_CHANNEL1 = 0;
        byte LED_BRIGHTNESS_CHANNEL2 = 0;
        byte LED_BRIGHTNESS_CHANNEL3 = 0;
        byte LED_BRIGHTNESS_CHANNEL4 = 0;
        byte LED_BRIGHTNESS_CHANNEL5 = 0;
        byte LED_BRIGHTNESS_CHANNEL6 = 0;
        byte BUTTON_OPTION = 0;
        byte BUTTON_COLOUR_ON = 0;
        byte BUTTON_COLOUR_OFF = 0;
        byte BUTTON_BRIGHTNESS_LEVEL = 0;
        byte TOUCH_GESTURES = 0;
        /// <summary>
        /// The three tap durations in milliseconds start at 100 and, as ushort, cannot exceed
        /// 65535; the byte fields that follow share their names without the _MS suffix, are
        /// separate values with no conversion between the two forms, and default to 0.
        /// </summary>
        ushort TOUCH_SHORT_TAP_DURATION_MS = 100;
        ushort TOUCH_LONG_TAP_DURATION_MS = 100;
        ushort TOUCH_MULTI_TAP_DURATION_MS = 100;
        byte TOUCH_SHORT_TAP_DURATION;
        byte TOUCH_LONG_TAP_DURATION;
        byte TOUCH_MULTI_TAP_DURATION;
        /// <summary>
        /// IDLE_DURATION is a byte while IDLE_DURATION_MS below is a uint, so the millisecond form
        /// can hold far larger values than the byte form.
        /// </summary>
        byte IDLE_DURATION;
        uint IDLE_DURATION_MS;
        byte PROXIMITY_ENABLE = 0;
        byte DIMMER_MODE_ENABLE = 0;
        /// <summary>
        /// Starts at 0 because it has no initializer.
        /// </summary>
        byte BITFIELDS;
        byte BUTTON_MAX_BRIGHTNESS_LEVEL = 0;
        byte BUTTON_DIM_BRIGHTNESS_LEVEL = 0;
        byte NIGHT_MODE_ENABLE = 0;

        /// <summary>
        /// Null until the constructor assigns it after InitializeComponent, so nothing that runs
        /// during InitializeComponent may use it.
        /// </summary>
        LDSUSNS.SensorTemplate _sensorObject;
        /// <summary>
        /// Held as a byte initialized to 25, so any value assigned later must fit in 0 to 255.
        /// </summary>
        byte Metadata_Length = 25;
        LDSUMetaData m_metadata;

        /// <summary>
        /// Container that the form's designer support uses to track components that need disposing
        /// together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox_LDSU;
        private System.Windows.Forms.Label label_UUID;
        private System.Windows.Forms.TextBox textBox_UUID;
        private System.Windows.Forms.TextBox textBox_productName;
        private System.Windows.Forms.Label label_produstName;
        private System.Windows.Forms.Label label_ldsuID;
        /// <summary>
        /// The only control field declared public, so code outside this form can reach this panel
        /// directly.
        /// </summary>
        public System.Windows.Forms.Panel panel_workSpace;
        private System.Windows.Forms.TextBox textBox_termination;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_DevID;
        private System.Windows.Forms.Label label_ldsuStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_log;
        private System.Windows.Forms.RichTextBox richTextBox_logger;
        private System.Windows.Forms.Button button_back;
        private System.Windows.Forms.Button button_test;
        private System.Windows.Forms.Label label_Voltage;
        private System.Windows.Forms.Label label_eeprom;
        private System.Windows.Forms.Label label_pollingInterval;
        private System.Windows.Forms.TextBox textBox_pollingInterval;
        private System.Windows.Forms.CheckBox fcc_checkBox;
        private System.Windows.Forms.CheckBox checkBox_buzzer;
        private System.Windows.Forms.CheckBox checkBox_press;
        private System.Windows.Forms.Label label_button_CS1_CS4;
        private System.Windows.Forms.CheckBox checkBox_rgb;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button_update_single;
        private System.Windows.Forms.TextBox textBox_led7;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox comboBox_led7;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox textBox_led6;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox comboBox_led6;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBox_led5;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox comboBox_led5;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox_led4;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBox_led4;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBox_led3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBox_led3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox_led2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBox_led2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox_led1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox_led1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label_button_CS7;
        private System.Windows.Forms.Label label_button_CS6;
        private System.Windows.Forms.Label label_button_CS3_CS5;
        private System.Windows.Forms.Label label_button_CS2;
        private System.Windows.Forms.CheckBox checkBox_leddriver;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ComboBox comboBox_buzzerenable;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Button button_save;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox comboBox_buttoncoloron;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox comboBox_buttoncoloroff;
        private System.Windows.Forms.ComboBox comboBox_touchgestures;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox textBox_touchdurationlong;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox textBox_touchdurationshort;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label label_button5_On_brightness;
        private System.Windows.Forms.Label label_button5_coloroff;
        private System.Windows.Forms.Label label_button5_coloron;
        private System.Windows.Forms.Label label_button4_On_brightness;
        private System.Windows.Forms.Label label_button4_coloroff;
        private System.Windows.Forms.Label label_button4_coloron;
        private System.Windows.Forms.Label label_button3_On_brightness;
        private System.Windows.Forms.Label label_button3_coloroff;
        private System.Windows.Forms.Label label_button3_coloron;
        private System.Windows.Forms.Label label_button2_On_brightness;
        private System.Windows.Forms.Label label_button2_coloroff;
        private System.Windows.Forms.Label label_button2_coloron;
        private System.Windows.Forms.Label label_button1_On_brightness;
        private System.Windows.Forms.Label label_button1_coloroff;
        private System.Windows.Forms.Label label_button1_coloron;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label_button5_gestures;
        private System.Windows.Forms.Label label_button4_gestures;
        private System.Windows.Forms.Label label_button3_gestures;
        private System.Windows.Forms.Label label_button2_gestures;
        private System.Windows.Forms.Label label_button1_gestures;
        private System.Windows.Forms.Label label_button5_state;
        private System.Windows.Forms.Label label_button4_state;
        private System.Windows.Forms.Label label_button3_state;
        private System.Windows.Forms.Button button5_off;
        private System.Windows.Forms.Button button4_off;
        private System.Windows.Forms.Button button3_off;
        private System.Windows.Forms.Label label_button1_state;
        private System.Windows.Forms.Button button2_off;
        private System.Windows.Forms.Button button1_off;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button5_on;
        private System.Windows.Forms.Button button4_on;
        private System.Windows.Forms.Button button2_on;
        private System.Windows.Forms.Button button1_on;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button3_on;
        private System.Windows.Forms.Label label_button2_state;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label_buttonoption;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Button button_select;
        private System.Windows.Forms.TextBox textBox_snsfile;
        private System.Windows.Forms.Label label_sensortype;
        private System.Windows.Forms.Button button_update;
        private System.Windows.Forms.ComboBox comboBox_dimmermode;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox textBox_uuid_update;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label_button;
        private System.Windows.Forms.TextBox textBox_touchdurationmultitap;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label_header;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Label label_uds_proximity;
        private System.Windows.Forms.Label label_uds_b4_status;
        private System.Windows.Forms.Label label_uds_b1_status;
        private System.Windows.Forms.Label label_uds_b3_status;
        private System.Windows.Forms.Label label_uds_b2_status;
        private System.Windows.Forms.Label label_uds_b5_status;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.CheckBox checkBox_UDS;
        private System.Windows.Forms.NumericUpDown numericUpDown_dimbrightness;
        private System.Windows.Forms.NumericUpDown numericUpDown_buttonbrightness;
        private System.Windows.Forms.Label label_multipletapduration;
        private System.Windows.Forms.Label label_longtapduration;
        private System.Windows.Forms.Label label_shorttapduration;
        private System.Windows.Forms.Label label_multipletapcount;
        private System.Windows.Forms.Label label_longtapcount;
        private System.Windows.Forms.Label label_shorttapcount;
        private System.Windows.Forms.NumericUpDown numericUpDown_idleduration;
        private System.Windows.Forms.Label label_button1_Off_brightness;
        private System.Windows.Forms.Label label_button2_Off_brightness;
        private System.Windows.Forms.Label label_button3_Off_brightness;
        private System.Windows.Forms.Label label_button4_Off_brightness;
        private System.Windows.Forms.Label label_button5_Off_brightness;
        private System.Windows.Forms.NumericUpDown numericUpDown_standby;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.CheckBox checkBox_standbymode;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.Button button_update_custom_color;
        private System.Windows.Forms.TextBox textBox_blue_saturation;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox textBox_green_saturation;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox textBox_red_saturation;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.ComboBox comboBox_custom_color;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox comboBox_1_on_color;
        private System.Windows.Forms.ComboBox comboBox_1_off_color;
        private System.Windows.Forms.ComboBox comboBox_2_on_color;
        private System.Windows.Forms.ComboBox comboBox_2_off_color;
        private System.Windows.Forms.ComboBox comboBox_3_on_color;
        private System.Windows.Forms.ComboBox comboBox_3_off_color;
        private System.Windows.Forms.ComboBox comboBox_4_on_color;
        private System.Windows.Forms.ComboBox comboBox_4_off_color;
        private System.Windows.Forms.ComboBox comboBox_5_on_color;
        private System.Windows.Forms.ComboBox comboBox_5_off_color;
        private System.Windows.Forms.Button button_colorpicker;


        /// <summary>
        /// Builds the controls, creates the sensor template and metadata, then relabels the on and
        /// off colour lists.
        /// </summary>
        public CTP40()
        {
            // Must come first: the combo boxes used in the loops below are created here, and
            // reading their Items before this call would throw a NullReferenceException.
            InitializeComponent();
            _sensorObject = new LDSUSNS.SensorTemplate();
            m_metadata = new LDSUMetaData();

            // Each existing item is overwritten in place, so the number of entries is whatever the
            // list already holds; an empty list stays empty and no item is added or removed.
            for (int i = 0; i < this.comboBox_buttoncoloron.Items.Count; i++)
            {
                // Item i becomes i times 5 followed by "%", so index 0 gives "0%", index 3 gives
                // "15%" and, if the list holds 21 items, the last one gives "100%"; the items
                // become strings, so SelectedItem reads back as a string.
                this.comboBox_buttoncoloron.Items[i] = (i * 5).ToString() + "%";
            }
            // Same relabelling as above for the off-colour list, so both lists show identical
            // percentage steps when they hold the same number of items.
            for (int i = 0; i < this.comboBox_buttoncoloroff.Items.Count; i++)
            {
                this.comboBox_buttoncoloroff.Items[i] = (i * 5).ToString() + "%";
            }
        }

        /// <summary>
        /// Overrides the form's message loop entry point to look at hotkey messages before normal
        /// processing.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // 0x0312 is the Win32 WM_HOTKEY message; every other message skips the switch and goes
            // straight to the base call.
            if (m.Msg == 0x0312)
            {

                switch (m.WParam.ToInt32())
                {
                    // Shift binds tighter than bitwise OR, so this is Keys.Space (0x20) OR (0x2000
                    // shifted left 16, which is 0x20000000), giving the case value 0x20000020.
                    case (int)Keys.Space | 0x2000 << 16:// Alt + press space 
                        break;
                    // Same construction with Keys.F4 (0x73), giving 0x20000073.
                    case (int)Keys.F4 | 0x2000 << 16:               // Alt + F4
                        break;
                    // Plain Keys.F4 with no high bits set, so this matches only the bare value
                    // 0x73.
                    case (int)Keys.F4:                              // F4
                        break;
                    // Any other WParam value also just breaks, so no hotkey value changes what
                    // happens next.
                    default:
                        break;
                }
            }
            // Called for every message, including those matched above, because each case breaks
            // instead of returning, so the base form still gets its default handling.
            base.WndProc(ref m);
        }

    }
}
