namespace CalmeFen.TestUtilis
{
    partial class CTP40
    {
        /// <summary>
        /// Releases the designer's components and the timers with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                timer.Dispose();
                EEPROMtimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox_LDSU = new System.Windows.Forms.GroupBox();
            this.label_UUID = new System.Windows.Forms.Label();
            this.textBox_UUID = new System.Windows.Forms.TextBox();
            this.textBox_productName = new System.Windows.Forms.TextBox();
            this.label_produstName = new System.Windows.Forms.Label();
            this.label_ldsuID = new System.Windows.Forms.Label();
            this.panel_workSpace = new System.Windows.Forms.Panel();
            this.textBox_termination = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_DevID = new System.Windows.Forms.TextBox();
            this.label_ldsuStatus = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button_log = new System.Windows.Forms.Button();
            this.richTextBox_logger = new System.Windows.Forms.RichTextBox();
            this.button_back = new System.Windows.Forms.Button();
            this.button_test = new System.Windows.Forms.Button();
            this.label_Voltage = new System.Windows.Forms.Label();
            this.label_eeprom = new System.Windows.Forms.Label();
            this.label_pollingInterval = new System.Windows.Forms.Label();
            this.textBox_pollingInterval = new System.Windows.Forms.TextBox();
            this.fcc_checkBox = new System.Windows.Forms.CheckBox();
            this.checkBox_buzzer = new System.Windows.Forms.CheckBox();
            this.checkBox_press = new System.Windows.Forms.CheckBox();
            this.label_button_CS1_CS4 = new System.Windows.Forms.Label();
            this.checkBox_rgb = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button_update_single = new System.Windows.Forms.Button();
            this.textBox_led7 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.comboBox_led7 = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.textBox_led6 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBox_led6 = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.textBox_led5 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBox_led5 = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBox_led4 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox_led4 = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBox_led3 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox_led3 = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_led2 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBox_led2 = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_led1 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBox_led1 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label_button_CS7 = new System.Windows.Forms.Label();
            this.label_button_CS6 = new System.Windows.Forms.Label();
            this.label_button_CS3_CS5 = new System.Windows.Forms.Label();
            this.label_button_CS2 = new System.Windows.Forms.Label();
            this.checkBox_leddriver = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.comboBox_buzzerenable = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.button_save = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.comboBox_buttoncoloron = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.comboBox_buttoncoloroff = new System.Windows.Forms.ComboBox();
            this.comboBox_touchgestures = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.textBox_touchdurationlong = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.textBox_touchdurationshort = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label_button5_On_brightness = new System.Windows.Forms.Label();
            this.label_button5_coloroff = new System.Windows.Forms.Label();
            this.label_button5_coloron = new System.Windows.Forms.Label();
            this.label_button4_On_brightness = new System.Windows.Forms.Label();
            this.label_button4_coloroff = new System.Windows.Forms.Label();
            this.label_button4_coloron = new System.Windows.Forms.Label();
            this.label_button3_On_brightness = new System.Windows.Forms.Label();
            this.label_button3_coloroff = new System.Windows.Forms.Label();
            this.label_button3_coloron = new System.Windows.Forms.Label();
            this.label_button2_On_brightness = new System.Windows.Forms.Label();
            this.label_button2_coloroff = new System.Windows.Forms.Label();
            this.label_button2_coloron = new System.Windows.Forms.Label();
            this.label_button1_On_brightness = new System.Windows.Forms.Label();
            this.label_button1_coloroff = new System.Windows.Forms.Label();
            this.label_button1_coloron = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label22 = new System.Windows.Forms.Label();
            this.label_button5_gestures = new System.Windows.Forms.Label();
            this.label_button4_gestures = new System.Windows.Forms.Label();
            this.label_button3_gestures = new System.Windows.Forms.Label();
            this.label_button2_gestures = new System.Windows.Forms.Label();
            this.label_button1_gestures = new System.Windows.Forms.Label();
            this.label_button5_state = new System.Windows.Forms.Label();
            this.label_button4_state = new System.Windows.Forms.Label();
            this.label_button3_state = new System.Windows.Forms.Label();
            this.button5_off = new System.Windows.Forms.Button();
            this.button4_off = new System.Windows.Forms.Button();
            this.button3_off = new System.Windows.Forms.Button();
            this.label_button1_state = new System.Windows.Forms.Label();
            this.button2_off = new System.Windows.Forms.Button();
            this.button1_off = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.button5_on = new System.Windows.Forms.Button();
            this.button4_on = new System.Windows.Forms.Button();
            this.button2_on = new System.Windows.Forms.Button();
            this.button1_on = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.button3_on = new System.Windows.Forms.Button();
            this.label_button2_state = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label_buttonoption = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.button_select = new System.Windows.Forms.Button();
            this.textBox_snsfile = new System.Windows.Forms.TextBox();
            this.label_sensortype = new System.Windows.Forms.Label();
            this.button_update = new System.Windows.Forms.Button();
            this.comboBox_dimmermode = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.textBox_uuid_update = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label_button = new System.Windows.Forms.Label();
            this.textBox_touchdurationmultitap = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label_header = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.label_uds_proximity = new System.Windows.Forms.Label();
            this.label_uds_b4_status = new System.Windows.Forms.Label();
            this.label_uds_b1_status = new System.Windows.Forms.Label();
            this.label_uds_b3_status = new System.Windows.Forms.Label();
            this.label_uds_b2_status = new System.Windows.Forms.Label();
            this.label_uds_b5_status = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.checkBox_UDS = new System.Windows.Forms.CheckBox();
            this.numericUpDown_dimbrightness = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_buttonbrightness = new System.Windows.Forms.NumericUpDown();
            this.label_multipletapduration = new System.Windows.Forms.Label();
            this.label_longtapduration = new System.Windows.Forms.Label();
            this.label_shorttapduration = new System.Windows.Forms.Label();
            this.label_multipletapcount = new System.Windows.Forms.Label();
            this.label_longtapcount = new System.Windows.Forms.Label();
            this.label_shorttapcount = new System.Windows.Forms.Label();
            this.numericUpDown_idleduration = new System.Windows.Forms.NumericUpDown();
            this.label_button1_Off_brightness = new System.Windows.Forms.Label();
            this.label_button2_Off_brightness = new System.Windows.Forms.Label();
            this.label_button3_Off_brightness = new System.Windows.Forms.Label();
            this.label_button4_Off_brightness = new System.Windows.Forms.Label();
            this.label_button5_Off_brightness = new System.Windows.Forms.Label();
            this.numericUpDown_standby = new System.Windows.Forms.NumericUpDown();
            this.label33 = new System.Windows.Forms.Label();
            this.checkBox_standbymode = new System.Windows.Forms.CheckBox();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.button_update_custom_color = new System.Windows.Forms.Button();
            this.textBox_blue_saturation = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.textBox_green_saturation = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.textBox_red_saturation = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.comboBox_custom_color = new System.Windows.Forms.ComboBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.comboBox_1_on_color = new System.Windows.Forms.ComboBox();
            this.comboBox_1_off_color = new System.Windows.Forms.ComboBox();
            this.comboBox_2_on_color = new System.Windows.Forms.ComboBox();
            this.comboBox_2_off_color = new System.Windows.Forms.ComboBox();
            this.comboBox_3_on_color = new System.Windows.Forms.ComboBox();
            this.comboBox_3_off_color = new System.Windows.Forms.ComboBox();
            this.comboBox_4_on_color = new System.Windows.Forms.ComboBox();
            this.comboBox_4_off_color = new System.Windows.Forms.ComboBox();
            this.comboBox_5_on_color = new System.Windows.Forms.ComboBox();
            this.comboBox_5_off_color = new System.Windows.Forms.ComboBox();
            this.button_colorpicker = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // groupBox_LDSU
            this.groupBox_LDSU.Name = "groupBox_LDSU";
            this.groupBox_LDSU.Location = new System.Drawing.Point(10, 5);
            this.groupBox_LDSU.Size = new System.Drawing.Size(940, 110);
            this.groupBox_LDSU.Text = "LDSU";
            // label_UUID
            this.label_UUID.Name = "label_UUID";
            this.label_UUID.Location = new System.Drawing.Point(10, 25);
            this.label_UUID.Size = new System.Drawing.Size(80, 20);
            this.label_UUID.Text = "UUID";
            // textBox_UUID
            this.textBox_UUID.Name = "textBox_UUID";
            this.textBox_UUID.Location = new System.Drawing.Point(90, 22);
            this.textBox_UUID.Size = new System.Drawing.Size(300, 24);
            this.textBox_UUID.ReadOnly = true;
            // textBox_productName
            this.textBox_productName.Name = "textBox_productName";
            this.textBox_productName.Location = new System.Drawing.Point(520, 22);
            this.textBox_productName.Size = new System.Drawing.Size(240, 24);
            this.textBox_productName.ReadOnly = true;
            // label_produstName
            this.label_produstName.Name = "label_produstName";
            this.label_produstName.Location = new System.Drawing.Point(410, 25);
            this.label_produstName.Size = new System.Drawing.Size(110, 20);
            this.label_produstName.Text = "Product name";
            // label_ldsuID
            this.label_ldsuID.Name = "label_ldsuID";
            this.label_ldsuID.Location = new System.Drawing.Point(780, 25);
            this.label_ldsuID.Size = new System.Drawing.Size(40, 20);
            this.label_ldsuID.Text = "ID";
            // panel_workSpace
            this.panel_workSpace.Name = "panel_workSpace";
            this.panel_workSpace.Location = new System.Drawing.Point(10, 120);
            this.panel_workSpace.Size = new System.Drawing.Size(940, 550);
            // textBox_termination
            this.textBox_termination.Name = "textBox_termination";
            this.textBox_termination.Location = new System.Drawing.Point(105, 52);
            this.textBox_termination.Size = new System.Drawing.Size(70, 24);
            this.textBox_termination.ReadOnly = true;
            // label1
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(10, 55);
            this.label1.Size = new System.Drawing.Size(95, 20);
            this.label1.Text = "Termination";
            // textBox_DevID
            this.textBox_DevID.Name = "textBox_DevID";
            this.textBox_DevID.Location = new System.Drawing.Point(820, 22);
            this.textBox_DevID.Size = new System.Drawing.Size(60, 24);
            this.textBox_DevID.ReadOnly = true;
            // label_ldsuStatus
            this.label_ldsuStatus.Name = "label_ldsuStatus";
            this.label_ldsuStatus.Location = new System.Drawing.Point(720, 55);
            this.label_ldsuStatus.Size = new System.Drawing.Size(200, 20);
            this.label_ldsuStatus.Text = "Status : -";
            // label2
            this.label2.Name = "label2";
            this.label2.Location = new System.Drawing.Point(330, 82);
            this.label2.Size = new System.Drawing.Size(500, 20);
            this.label2.Text = "";
            // button_log
            this.button_log.Name = "button_log";
            this.button_log.Location = new System.Drawing.Point(140, 170);
            this.button_log.Size = new System.Drawing.Size(120, 30);
            this.button_log.Text = "Log";
            this.button_log.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_log.Click += new System.EventHandler(this.button_log_Click);
            // richTextBox_logger
            this.richTextBox_logger.Name = "richTextBox_logger";
            this.richTextBox_logger.Location = new System.Drawing.Point(400, 10);
            this.richTextBox_logger.Size = new System.Drawing.Size(510, 480);
            this.richTextBox_logger.ReadOnly = true;
            // button_back
            this.button_back.Name = "button_back";
            this.button_back.Location = new System.Drawing.Point(270, 170);
            this.button_back.Size = new System.Drawing.Size(120, 30);
            this.button_back.Text = "Back";
            this.button_back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_back.Click += new System.EventHandler(this.button_back_Click);
            // button_test
            this.button_test.Name = "button_test";
            this.button_test.Location = new System.Drawing.Point(10, 170);
            this.button_test.Size = new System.Drawing.Size(120, 30);
            this.button_test.Text = "Test";
            this.button_test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_test.Click += new System.EventHandler(this.button_test_Click);
            // label_Voltage
            this.label_Voltage.Name = "label_Voltage";
            this.label_Voltage.Location = new System.Drawing.Point(190, 55);
            this.label_Voltage.Size = new System.Drawing.Size(130, 20);
            this.label_Voltage.Text = "Voltage : -";
            // label_eeprom
            this.label_eeprom.Name = "label_eeprom";
            this.label_eeprom.Location = new System.Drawing.Point(330, 55);
            this.label_eeprom.Size = new System.Drawing.Size(180, 20);
            this.label_eeprom.Text = "Memory : -";
            // label_pollingInterval
            this.label_pollingInterval.Name = "label_pollingInterval";
            this.label_pollingInterval.Location = new System.Drawing.Point(520, 55);
            this.label_pollingInterval.Size = new System.Drawing.Size(100, 20);
            this.label_pollingInterval.Text = "Polling (ms)";
            // textBox_pollingInterval
            this.textBox_pollingInterval.Name = "textBox_pollingInterval";
            this.textBox_pollingInterval.Location = new System.Drawing.Point(620, 52);
            this.textBox_pollingInterval.Size = new System.Drawing.Size(80, 24);
            this.textBox_pollingInterval.ReadOnly = true;
            // fcc_checkBox
            this.fcc_checkBox.Name = "fcc_checkBox";
            this.fcc_checkBox.Location = new System.Drawing.Point(10, 130);
            this.fcc_checkBox.Size = new System.Drawing.Size(170, 24);
            this.fcc_checkBox.Text = "FCC mode";
            this.fcc_checkBox.Checked = true;
            // checkBox_buzzer
            this.checkBox_buzzer.Name = "checkBox_buzzer";
            this.checkBox_buzzer.Location = new System.Drawing.Point(10, 10);
            this.checkBox_buzzer.Size = new System.Drawing.Size(170, 24);
            this.checkBox_buzzer.Text = "Buzzer";
            this.checkBox_buzzer.Checked = true;
            // checkBox_press
            this.checkBox_press.Name = "checkBox_press";
            this.checkBox_press.Location = new System.Drawing.Point(10, 40);
            this.checkBox_press.Size = new System.Drawing.Size(170, 24);
            this.checkBox_press.Text = "Button press";
            this.checkBox_press.Checked = true;
            // label_button_CS1_CS4
            this.label_button_CS1_CS4.Name = "label_button_CS1_CS4";
            this.label_button_CS1_CS4.Location = new System.Drawing.Point(200, 13);
            this.label_button_CS1_CS4.Size = new System.Drawing.Size(180, 20);
            this.label_button_CS1_CS4.Text = "CS1-CS4 : -";
            // checkBox_rgb
            this.checkBox_rgb.Name = "checkBox_rgb";
            this.checkBox_rgb.Location = new System.Drawing.Point(10, 70);
            this.checkBox_rgb.Size = new System.Drawing.Size(170, 24);
            this.checkBox_rgb.Text = "RGB LEDs";
            this.checkBox_rgb.Checked = true;
            // tabControl1
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Size = new System.Drawing.Size(940, 550);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            // tabPage1
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Test";
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(33, 37, 43);
            // tabPage3
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "LED";
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(33, 37, 43);
            // groupBox2
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Location = new System.Drawing.Point(10, 10);
            this.groupBox2.Size = new System.Drawing.Size(900, 340);
            this.groupBox2.Text = "LED channels";
            // button_update_single
            this.button_update_single.Name = "button_update_single";
            this.button_update_single.Location = new System.Drawing.Point(10, 295);
            this.button_update_single.Size = new System.Drawing.Size(120, 30);
            this.button_update_single.Text = "Update";
            this.button_update_single.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_update_single.Click += new System.EventHandler(this.button_update_single_Click);
            // textBox_led7
            this.textBox_led7.Name = "textBox_led7";
            this.textBox_led7.Location = new System.Drawing.Point(420, 253);
            this.textBox_led7.Size = new System.Drawing.Size(80, 24);
            this.textBox_led7.Text = "0";
            // label18
            this.label18.Name = "label18";
            this.label18.Location = new System.Drawing.Point(10, 256);
            this.label18.Size = new System.Drawing.Size(110, 20);
            this.label18.Text = "LED 7 colour";
            // comboBox_led7
            this.comboBox_led7.Name = "comboBox_led7";
            this.comboBox_led7.Location = new System.Drawing.Point(130, 253);
            this.comboBox_led7.Size = new System.Drawing.Size(150, 24);
            this.comboBox_led7.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_led7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // label19
            this.label19.Name = "label19";
            this.label19.Location = new System.Drawing.Point(300, 256);
            this.label19.Size = new System.Drawing.Size(110, 20);
            this.label19.Text = "Brightness %";
            // textBox_led6
            this.textBox_led6.Name = "textBox_led6";
            this.textBox_led6.Location = new System.Drawing.Point(420, 215);
            this.textBox_led6.Size = new System.Drawing.Size(80, 24);
            this.textBox_led6.Text = "0";
            // label16
            this.label16.Name = "label16";
            this.label16.Location = new System.Drawing.Point(10, 218);
            this.label16.Size = new System.Drawing.Size(110, 20);
            this.label16.Text = "LED 6 colour";
            // comboBox_led6
            this.comboBox_led6.Name = "comboBox_led6";
            this.comboBox_led6.Location = new System.Drawing.Point(130, 215);
            this.comboBox_led6.Size = new System.Drawing.Size(150, 24);
            this.comboBox_led6.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_led6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // label17
            this.label17.Name = "label17";
            this.label17.Location = new System.Drawing.Point(300, 218);
            this.label17.Size = new System.Drawing.Size(110, 20);
            this.label17.Text = "Brightness %";
            // textBox_led5
            this.textBox_led5.Name = "textBox_led5";
            this.textBox_led5.Location = new System.Drawing.Point(420, 177);
            this.textBox_led5.Size = new System.Drawing.Size(80, 24);
            this.textBox_led5.Text = "0";
            // label14
            this.label14.Name = "label14";
            this.label14.Location = new System.Drawing.Point(10, 180);
            this.label14.Size = new System.Drawing.Size(110, 20);
            this.label14.Text = "LED 5 colour";
            // comboBox_led5
            this.comboBox_led5.Name = "comboBox_led5";
            this.comboBox_led5.Location = new System.Drawing.Point(130, 177);
            this.comboBox_led5.Size = new System.Drawing.Size(150, 24);
            this.comboBox_led5.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_led5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // label15
            this.label15.Name = "label15";
            this.label15.Location = new System.Drawing.Point(300, 180);
            this.label15.Size = new System.Drawing.Size(110, 20);
            this.label15.Text = "Brightness %";
            // textBox_led4
            this.textBox_led4.Name = "textBox_led4";
            this.textBox_led4.Location = new System.Drawing.Point(420, 139);
            this.textBox_led4.Size = new System.Drawing.Size(80, 24);
            this.textBox_led4.Text = "0";
            // label12
            this.label12.Name = "label12";
            this.label12.Location = new System.Drawing.Point(10, 142);
            this.label12.Size = new System.Drawing.Size(110, 20);
            this.label12.Text = "LED 4 colour";
            // comboBox_led4
            this.comboBox_led4.Name = "comboBox_led4";
            this.comboBox_led4.Location = new System.Drawing.Point(130, 139);
            this.comboBox_led4.Size = new System.Drawing.Size(150, 24);
            this.comboBox_led4.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_led4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // label13
            this.label13.Name = "label13";
            this.label13.Location = new System.Drawing.Point(300, 142);
            this.label13.Size = new System.Drawing.Size(110, 20);
            this.label13.Text = "Brightness %";
            // textBox_led3
            this.textBox_led3.Name = "textBox_led3";
            this.textBox_led3.Location = new System.Drawing.Point(420, 101);
            this.textBox_led3.Size = new System.Drawing.Size(80, 24);
            this.textBox_led3.Text = "0";
            // label10
            this.label10.Name = "label10";
            this.label10.Location = new System.Drawing.Point(10, 104);
            this.label10.Size = new System.Drawing.Size(110, 20);
            this.label10.Text = "LED 3 colour";
            // comboBox_led3
            this.comboBox_led3.Name = "comboBox_led3";
            this.comboBox_led3.Location = new System.Drawing.Point(130, 101);
            this.comboBox_led3.Size = new System.Drawing.Size(150, 24);
            this.comboBox_led3.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_led3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // label11
            this.label11.Name = "label11";
            this.label11.Location = new System.Drawing.Point(300, 104);
            this.label11.Size = new System.Drawing.Size(110, 20);
            this.label11.Text = "Brightness %";
            // textBox_led2
            this.textBox_led2.Name = "textBox_led2";
            this.textBox_led2.Location = new System.Drawing.Point(420, 63);
            this.textBox_led2.Size = new System.Drawing.Size(80, 24);
            this.textBox_led2.Text = "0";
            // label8
            this.label8.Name = "label8";
            this.label8.Location = new System.Drawing.Point(10, 66);
            this.label8.Size = new System.Drawing.Size(110, 20);
            this.label8.Text = "LED 2 colour";
            // comboBox_led2
            this.comboBox_led2.Name = "comboBox_led2";
            this.comboBox_led2.Location = new System.Drawing.Point(130, 63);
            this.comboBox_led2.Size = new System.Drawing.Size(150, 24);
            this.comboBox_led2.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_led2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // label9
            this.label9.Name = "label9";
            this.label9.Location = new System.Drawing.Point(300, 66);
            this.label9.Size = new System.Drawing.Size(110, 20);
            this.label9.Text = "Brightness %";
            // textBox_led1
            this.textBox_led1.Name = "textBox_led1";
            this.textBox_led1.Location = new System.Drawing.Point(420, 25);
            this.textBox_led1.Size = new System.Drawing.Size(80, 24);
            this.textBox_led1.Text = "0";
            // label7
            this.label7.Name = "label7";
            this.label7.Location = new System.Drawing.Point(300, 28);
            this.label7.Size = new System.Drawing.Size(110, 20);
            this.label7.Text = "Brightness %";
            // comboBox_led1
            this.comboBox_led1.Name = "comboBox_led1";
            this.comboBox_led1.Location = new System.Drawing.Point(130, 25);
            this.comboBox_led1.Size = new System.Drawing.Size(150, 24);
            this.comboBox_led1.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_led1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // label6
            this.label6.Name = "label6";
            this.label6.Location = new System.Drawing.Point(10, 28);
            this.label6.Size = new System.Drawing.Size(110, 20);
            this.label6.Text = "LED 1 colour";
            // label_button_CS7
            this.label_button_CS7.Name = "label_button_CS7";
            this.label_button_CS7.Location = new System.Drawing.Point(200, 133);
            this.label_button_CS7.Size = new System.Drawing.Size(180, 20);
            this.label_button_CS7.Text = "CS7 : -";
            // label_button_CS6
            this.label_button_CS6.Name = "label_button_CS6";
            this.label_button_CS6.Location = new System.Drawing.Point(200, 103);
            this.label_button_CS6.Size = new System.Drawing.Size(180, 20);
            this.label_button_CS6.Text = "CS6 : -";
            // label_button_CS3_CS5
            this.label_button_CS3_CS5.Name = "label_button_CS3_CS5";
            this.label_button_CS3_CS5.Location = new System.Drawing.Point(200, 73);
            this.label_button_CS3_CS5.Size = new System.Drawing.Size(180, 20);
            this.label_button_CS3_CS5.Text = "CS3-CS5 : -";
            // label_button_CS2
            this.label_button_CS2.Name = "label_button_CS2";
            this.label_button_CS2.Location = new System.Drawing.Point(200, 43);
            this.label_button_CS2.Size = new System.Drawing.Size(180, 20);
            this.label_button_CS2.Text = "CS2 : -";
            // checkBox_leddriver
            this.checkBox_leddriver.Name = "checkBox_leddriver";
            this.checkBox_leddriver.Location = new System.Drawing.Point(10, 100);
            this.checkBox_leddriver.Size = new System.Drawing.Size(170, 24);
            this.checkBox_leddriver.Text = "LED driver";
            this.checkBox_leddriver.Checked = true;
            // tabPage2
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Settings";
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(33, 37, 43);
            // comboBox_buzzerenable
            this.comboBox_buzzerenable.Name = "comboBox_buzzerenable";
            this.comboBox_buzzerenable.Location = new System.Drawing.Point(200, 10);
            this.comboBox_buzzerenable.Size = new System.Drawing.Size(160, 24);
            this.comboBox_buzzerenable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_buzzerenable.Items.AddRange(new object[] { "Disabled", "Enabled" });
            // label23
            this.label23.Name = "label23";
            this.label23.Location = new System.Drawing.Point(10, 13);
            this.label23.Size = new System.Drawing.Size(180, 20);
            this.label23.Text = "Buzzer";
            // button_save
            this.button_save.Name = "button_save";
            this.button_save.Location = new System.Drawing.Point(400, 400);
            this.button_save.Size = new System.Drawing.Size(120, 30);
            this.button_save.Text = "Save";
            this.button_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_save.Click += new System.EventHandler(this.button_save_Click);
            // label20
            this.label20.Name = "label20";
            this.label20.Location = new System.Drawing.Point(10, 285);
            this.label20.Size = new System.Drawing.Size(180, 20);
            this.label20.Text = "Button brightness";
            // label24
            this.label24.Name = "label24";
            this.label24.Location = new System.Drawing.Point(10, 47);
            this.label24.Size = new System.Drawing.Size(180, 20);
            this.label24.Text = "Button colour on";
            // comboBox_buttoncoloron
            this.comboBox_buttoncoloron.Name = "comboBox_buttoncoloron";
            this.comboBox_buttoncoloron.Location = new System.Drawing.Point(200, 44);
            this.comboBox_buttoncoloron.Size = new System.Drawing.Size(160, 24);
            this.comboBox_buttoncoloron.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_buttoncoloron.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20" });
            // label26
            this.label26.Name = "label26";
            this.label26.Location = new System.Drawing.Point(400, 78);
            this.label26.Size = new System.Drawing.Size(400, 20);
            this.label26.Text = "Durations are sent in 10 ms steps, idle in seconds.";
            // label25
            this.label25.Name = "label25";
            this.label25.Location = new System.Drawing.Point(10, 81);
            this.label25.Size = new System.Drawing.Size(180, 20);
            this.label25.Text = "Button colour off";
            // comboBox_buttoncoloroff
            this.comboBox_buttoncoloroff.Name = "comboBox_buttoncoloroff";
            this.comboBox_buttoncoloroff.Location = new System.Drawing.Point(200, 78);
            this.comboBox_buttoncoloroff.Size = new System.Drawing.Size(160, 24);
            this.comboBox_buttoncoloroff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_buttoncoloroff.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20" });
            // comboBox_touchgestures
            this.comboBox_touchgestures.Name = "comboBox_touchgestures";
            this.comboBox_touchgestures.Location = new System.Drawing.Point(200, 112);
            this.comboBox_touchgestures.Size = new System.Drawing.Size(160, 24);
            this.comboBox_touchgestures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_touchgestures.Items.AddRange(new object[] { "Disabled", "Enabled" });
            // label27
            this.label27.Name = "label27";
            this.label27.Location = new System.Drawing.Point(10, 115);
            this.label27.Size = new System.Drawing.Size(180, 20);
            this.label27.Text = "Touch gestures";
            // textBox_touchdurationlong
            this.textBox_touchdurationlong.Name = "textBox_touchdurationlong";
            this.textBox_touchdurationlong.Location = new System.Drawing.Point(200, 180);
            this.textBox_touchdurationlong.Size = new System.Drawing.Size(160, 24);
            // label29
            this.label29.Name = "label29";
            this.label29.Location = new System.Drawing.Point(10, 183);
            this.label29.Size = new System.Drawing.Size(180, 20);
            this.label29.Text = "Long tap (ms)";
            // textBox_touchdurationshort
            this.textBox_touchdurationshort.Name = "textBox_touchdurationshort";
            this.textBox_touchdurationshort.Location = new System.Drawing.Point(200, 146);
            this.textBox_touchdurationshort.Size = new System.Drawing.Size(160, 24);
            // label28
            this.label28.Name = "label28";
            this.label28.Location = new System.Drawing.Point(10, 149);
            this.label28.Size = new System.Drawing.Size(180, 20);
            this.label28.Text = "Short tap (ms)";
            // tabPage4
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Buttons";
            this.tabPage4.BackColor = System.Drawing.Color.FromArgb(33, 37, 43);
            // label_button5_On_brightness
            this.label_button5_On_brightness.Name = "label_button5_On_brightness";
            this.label_button5_On_brightness.Text = "-";
            this.label_button5_On_brightness.Size = new System.Drawing.Size(105, 28);
            // label_button5_coloroff
            this.label_button5_coloroff.Name = "label_button5_coloroff";
            this.label_button5_coloroff.Text = "-";
            this.label_button5_coloroff.Size = new System.Drawing.Size(105, 28);
            // label_button5_coloron
            this.label_button5_coloron.Name = "label_button5_coloron";
            this.label_button5_coloron.Text = "-";
            this.label_button5_coloron.Size = new System.Drawing.Size(105, 28);
            // label_button4_On_brightness
            this.label_button4_On_brightness.Name = "label_button4_On_brightness";
            this.label_button4_On_brightness.Text = "-";
            this.label_button4_On_brightness.Size = new System.Drawing.Size(105, 28);
            // label_button4_coloroff
            this.label_button4_coloroff.Name = "label_button4_coloroff";
            this.label_button4_coloroff.Text = "-";
            this.label_button4_coloroff.Size = new System.Drawing.Size(105, 28);
            // label_button4_coloron
            this.label_button4_coloron.Name = "label_button4_coloron";
            this.label_button4_coloron.Text = "-";
            this.label_button4_coloron.Size = new System.Drawing.Size(105, 28);
            // label_button3_On_brightness
            this.label_button3_On_brightness.Name = "label_button3_On_brightness";
            this.label_button3_On_brightness.Text = "-";
            this.label_button3_On_brightness.Size = new System.Drawing.Size(105, 28);
            // label_button3_coloroff
            this.label_button3_coloroff.Name = "label_button3_coloroff";
            this.label_button3_coloroff.Text = "-";
            this.label_button3_coloroff.Size = new System.Drawing.Size(105, 28);
            // label_button3_coloron
            this.label_button3_coloron.Name = "label_button3_coloron";
            this.label_button3_coloron.Text = "-";
            this.label_button3_coloron.Size = new System.Drawing.Size(105, 28);
            // label_button2_On_brightness
            this.label_button2_On_brightness.Name = "label_button2_On_brightness";
            this.label_button2_On_brightness.Text = "-";
            this.label_button2_On_brightness.Size = new System.Drawing.Size(105, 28);
            // label_button2_coloroff
            this.label_button2_coloroff.Name = "label_button2_coloroff";
            this.label_button2_coloroff.Text = "-";
            this.label_button2_coloroff.Size = new System.Drawing.Size(105, 28);
            // label_button2_coloron
            this.label_button2_coloron.Name = "label_button2_coloron";
            this.label_button2_coloron.Text = "-";
            this.label_button2_coloron.Size = new System.Drawing.Size(105, 28);
            // label_button1_On_brightness
            this.label_button1_On_brightness.Name = "label_button1_On_brightness";
            this.label_button1_On_brightness.Text = "-";
            this.label_button1_On_brightness.Size = new System.Drawing.Size(105, 28);
            // label_button1_coloroff
            this.label_button1_coloroff.Name = "label_button1_coloroff";
            this.label_button1_coloroff.Text = "-";
            this.label_button1_coloroff.Size = new System.Drawing.Size(105, 28);
            // label_button1_coloron
            this.label_button1_coloron.Name = "label_button1_coloron";
            this.label_button1_coloron.Text = "-";
            this.label_button1_coloron.Size = new System.Drawing.Size(105, 28);
            // tableLayoutPanel1
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 10);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(900, 230);
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.RowCount = 6;
            // label22
            this.label22.Name = "label22";
            this.label22.Text = "Colour on / off, brightness on / off";
            this.label22.Size = new System.Drawing.Size(105, 28);
            // label_button5_gestures
            this.label_button5_gestures.Name = "label_button5_gestures";
            this.label_button5_gestures.Text = "-";
            this.label_button5_gestures.Size = new System.Drawing.Size(105, 28);
            // label_button4_gestures
            this.label_button4_gestures.Name = "label_button4_gestures";
            this.label_button4_gestures.Text = "-";
            this.label_button4_gestures.Size = new System.Drawing.Size(105, 28);
            // label_button3_gestures
            this.label_button3_gestures.Name = "label_button3_gestures";
            this.label_button3_gestures.Text = "-";
            this.label_button3_gestures.Size = new System.Drawing.Size(105, 28);
            // label_button2_gestures
            this.label_button2_gestures.Name = "label_button2_gestures";
            this.label_button2_gestures.Text = "-";
            this.label_button2_gestures.Size = new System.Drawing.Size(105, 28);
            // label_button1_gestures
            this.label_button1_gestures.Name = "label_button1_gestures";
            this.label_button1_gestures.Text = "-";
            this.label_button1_gestures.Size = new System.Drawing.Size(105, 28);
            // label_button5_state
            this.label_button5_state.Name = "label_button5_state";
            this.label_button5_state.Text = "-";
            this.label_button5_state.Size = new System.Drawing.Size(105, 28);
            // label_button4_state
            this.label_button4_state.Name = "label_button4_state";
            this.label_button4_state.Text = "-";
            this.label_button4_state.Size = new System.Drawing.Size(105, 28);
            // label_button3_state
            this.label_button3_state.Name = "label_button3_state";
            this.label_button3_state.Text = "-";
            this.label_button3_state.Size = new System.Drawing.Size(105, 28);
            // button5_off
            this.button5_off.Name = "button5_off";
            this.button5_off.Text = "Off 5";
            this.button5_off.Size = new System.Drawing.Size(105, 28);
            this.button5_off.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button5_off.Click += new System.EventHandler(this.button_switch_Click);
            // button4_off
            this.button4_off.Name = "button4_off";
            this.button4_off.Text = "Off 4";
            this.button4_off.Size = new System.Drawing.Size(105, 28);
            this.button4_off.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4_off.Click += new System.EventHandler(this.button_switch_Click);
            // button3_off
            this.button3_off.Name = "button3_off";
            this.button3_off.Text = "Off 3";
            this.button3_off.Size = new System.Drawing.Size(105, 28);
            this.button3_off.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3_off.Click += new System.EventHandler(this.button_switch_Click);
            // label_button1_state
            this.label_button1_state.Name = "label_button1_state";
            this.label_button1_state.Text = "-";
            this.label_button1_state.Size = new System.Drawing.Size(105, 28);
            // button2_off
            this.button2_off.Name = "button2_off";
            this.button2_off.Text = "Off 2";
            this.button2_off.Size = new System.Drawing.Size(105, 28);
            this.button2_off.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2_off.Click += new System.EventHandler(this.button_switch_Click);
            // button1_off
            this.button1_off.Name = "button1_off";
            this.button1_off.Text = "Off 1";
            this.button1_off.Size = new System.Drawing.Size(105, 28);
            this.button1_off.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1_off.Click += new System.EventHandler(this.button_switch_Click);
            // label21
            this.label21.Name = "label21";
            this.label21.Text = "Gestures";
            this.label21.Size = new System.Drawing.Size(105, 28);
            // label5
            this.label5.Name = "label5";
            this.label5.Text = "Off";
            this.label5.Size = new System.Drawing.Size(105, 28);
            // label4
            this.label4.Name = "label4";
            this.label4.Text = "On";
            this.label4.Size = new System.Drawing.Size(105, 28);
            // button5_on
            this.button5_on.Name = "button5_on";
            this.button5_on.Text = "On 5";
            this.button5_on.Size = new System.Drawing.Size(105, 28);
            this.button5_on.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button5_on.Click += new System.EventHandler(this.button_switch_Click);
            // button4_on
            this.button4_on.Name = "button4_on";
            this.button4_on.Text = "On 4";
            this.button4_on.Size = new System.Drawing.Size(105, 28);
            this.button4_on.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4_on.Click += new System.EventHandler(this.button_switch_Click);
            // button2_on
            this.button2_on.Name = "button2_on";
            this.button2_on.Text = "On 2";
            this.button2_on.Size = new System.Drawing.Size(105, 28);
            this.button2_on.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2_on.Click += new System.EventHandler(this.button_switch_Click);
            // button1_on
            this.button1_on.Name = "button1_on";
            this.button1_on.Text = "On 1";
            this.button1_on.Size = new System.Drawing.Size(105, 28);
            this.button1_on.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1_on.Click += new System.EventHandler(this.button_switch_Click);
            // label3
            this.label3.Name = "label3";
            this.label3.Text = "State";
            this.label3.Size = new System.Drawing.Size(105, 28);
            // button3_on
            this.button3_on.Name = "button3_on";
            this.button3_on.Text = "On 3";
            this.button3_on.Size = new System.Drawing.Size(105, 28);
            this.button3_on.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3_on.Click += new System.EventHandler(this.button_switch_Click);
            // label_button2_state
            this.label_button2_state.Name = "label_button2_state";
            this.label_button2_state.Text = "-";
            this.label_button2_state.Size = new System.Drawing.Size(105, 28);
            // label32
            this.label32.Name = "label32";
            this.label32.Location = new System.Drawing.Point(10, 319);
            this.label32.Size = new System.Drawing.Size(180, 20);
            this.label32.Text = "Dim brightness";
            // label_buttonoption
            this.label_buttonoption.Name = "label_buttonoption";
            this.label_buttonoption.Location = new System.Drawing.Point(400, 44);
            this.label_buttonoption.Size = new System.Drawing.Size(400, 20);
            this.label_buttonoption.Text = "Button option : -";
            // tabPage5
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Template";
            this.tabPage5.BackColor = System.Drawing.Color.FromArgb(33, 37, 43);
            // button_select
            this.button_select.Name = "button_select";
            this.button_select.Location = new System.Drawing.Point(580, 7);
            this.button_select.Size = new System.Drawing.Size(120, 30);
            this.button_select.Text = "Select";
            this.button_select.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_select.Click += new System.EventHandler(this.button_select_Click);
            // textBox_snsfile
            this.textBox_snsfile.Name = "textBox_snsfile";
            this.textBox_snsfile.Location = new System.Drawing.Point(170, 10);
            this.textBox_snsfile.Size = new System.Drawing.Size(400, 24);
            // label_sensortype
            this.label_sensortype.Name = "label_sensortype";
            this.label_sensortype.Location = new System.Drawing.Point(10, 13);
            this.label_sensortype.Size = new System.Drawing.Size(150, 20);
            this.label_sensortype.Text = "Sensor template";
            // button_update
            this.button_update.Name = "button_update";
            this.button_update.Location = new System.Drawing.Point(580, 47);
            this.button_update.Size = new System.Drawing.Size(120, 30);
            this.button_update.Text = "Update";
            this.button_update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_update.Click += new System.EventHandler(this.button_update_Click);
            // comboBox_dimmermode
            this.comboBox_dimmermode.Name = "comboBox_dimmermode";
            this.comboBox_dimmermode.Location = new System.Drawing.Point(200, 248);
            this.comboBox_dimmermode.Size = new System.Drawing.Size(160, 24);
            this.comboBox_dimmermode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_dimmermode.Items.AddRange(new object[] { "Disabled", "Enabled" });
            // label30
            this.label30.Name = "label30";
            this.label30.Location = new System.Drawing.Point(10, 251);
            this.label30.Size = new System.Drawing.Size(180, 20);
            this.label30.Text = "Dimmer mode";
            // textBox_uuid_update
            this.textBox_uuid_update.Name = "textBox_uuid_update";
            this.textBox_uuid_update.Location = new System.Drawing.Point(170, 50);
            this.textBox_uuid_update.Size = new System.Drawing.Size(400, 24);
            // label31
            this.label31.Name = "label31";
            this.label31.Location = new System.Drawing.Point(10, 53);
            this.label31.Size = new System.Drawing.Size(150, 20);
            this.label31.Text = "New UUID";
            // label_button
            this.label_button.Name = "label_button";
            this.label_button.Location = new System.Drawing.Point(10, 353);
            this.label_button.Size = new System.Drawing.Size(180, 20);
            this.label_button.Text = "Idle (s)";
            // textBox_touchdurationmultitap
            this.textBox_touchdurationmultitap.Name = "textBox_touchdurationmultitap";
            this.textBox_touchdurationmultitap.Location = new System.Drawing.Point(200, 214);
            this.textBox_touchdurationmultitap.Size = new System.Drawing.Size(160, 24);
            // label34
            this.label34.Name = "label34";
            this.label34.Location = new System.Drawing.Point(10, 217);
            this.label34.Size = new System.Drawing.Size(180, 20);
            this.label34.Text = "Multi tap (ms)";
            // label_header
            this.label_header.Name = "label_header";
            this.label_header.Location = new System.Drawing.Point(10, 82);
            this.label_header.Size = new System.Drawing.Size(300, 20);
            this.label_header.Text = "CTP40 touch panel";
            // tabPage6
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "UDS";
            this.tabPage6.BackColor = System.Drawing.Color.FromArgb(33, 37, 43);
            // label_uds_proximity
            this.label_uds_proximity.Name = "label_uds_proximity";
            this.label_uds_proximity.Location = new System.Drawing.Point(10, 224);
            this.label_uds_proximity.Size = new System.Drawing.Size(300, 20);
            this.label_uds_proximity.Text = "Proximity : -";
            // label_uds_b4_status
            this.label_uds_b4_status.Name = "label_uds_b4_status";
            this.label_uds_b4_status.Location = new System.Drawing.Point(10, 164);
            this.label_uds_b4_status.Size = new System.Drawing.Size(300, 20);
            this.label_uds_b4_status.Text = "Button 4 : -";
            // label_uds_b1_status
            this.label_uds_b1_status.Name = "label_uds_b1_status";
            this.label_uds_b1_status.Location = new System.Drawing.Point(10, 74);
            this.label_uds_b1_status.Size = new System.Drawing.Size(300, 20);
            this.label_uds_b1_status.Text = "Button 1 : -";
            // label_uds_b3_status
            this.label_uds_b3_status.Name = "label_uds_b3_status";
            this.label_uds_b3_status.Location = new System.Drawing.Point(10, 134);
            this.label_uds_b3_status.Size = new System.Drawing.Size(300, 20);
            this.label_uds_b3_status.Text = "Button 3 : -";
            // label_uds_b2_status
            this.label_uds_b2_status.Name = "label_uds_b2_status";
            this.label_uds_b2_status.Location = new System.Drawing.Point(10, 104);
            this.label_uds_b2_status.Size = new System.Drawing.Size(300, 20);
            this.label_uds_b2_status.Text = "Button 2 : -";
            // label_uds_b5_status
            this.label_uds_b5_status.Name = "label_uds_b5_status";
            this.label_uds_b5_status.Location = new System.Drawing.Point(10, 194);
            this.label_uds_b5_status.Size = new System.Drawing.Size(300, 20);
            this.label_uds_b5_status.Text = "Button 5 : -";
            // label37
            this.label37.Name = "label37";
            this.label37.Location = new System.Drawing.Point(10, 44);
            this.label37.Size = new System.Drawing.Size(300, 20);
            this.label37.Text = "UDS status of each button";
            // checkBox_UDS
            this.checkBox_UDS.Name = "checkBox_UDS";
            this.checkBox_UDS.Location = new System.Drawing.Point(10, 10);
            this.checkBox_UDS.Size = new System.Drawing.Size(200, 24);
            this.checkBox_UDS.Text = "Poll UDS status";
            // numericUpDown_dimbrightness
            this.numericUpDown_dimbrightness.Name = "numericUpDown_dimbrightness";
            this.numericUpDown_dimbrightness.Location = new System.Drawing.Point(200, 316);
            this.numericUpDown_dimbrightness.Size = new System.Drawing.Size(160, 24);
            this.numericUpDown_dimbrightness.Maximum = new decimal(100);
            // numericUpDown_buttonbrightness
            this.numericUpDown_buttonbrightness.Name = "numericUpDown_buttonbrightness";
            this.numericUpDown_buttonbrightness.Location = new System.Drawing.Point(200, 282);
            this.numericUpDown_buttonbrightness.Size = new System.Drawing.Size(160, 24);
            this.numericUpDown_buttonbrightness.Maximum = new decimal(100);
            // label_multipletapduration
            this.label_multipletapduration.Name = "label_multipletapduration";
            this.label_multipletapduration.Location = new System.Drawing.Point(610, 290);
            this.label_multipletapduration.Size = new System.Drawing.Size(290, 20);
            this.label_multipletapduration.Text = "multiple tap duration : -";
            // label_longtapduration
            this.label_longtapduration.Name = "label_longtapduration";
            this.label_longtapduration.Location = new System.Drawing.Point(310, 290);
            this.label_longtapduration.Size = new System.Drawing.Size(290, 20);
            this.label_longtapduration.Text = "long tap duration : -";
            // label_shorttapduration
            this.label_shorttapduration.Name = "label_shorttapduration";
            this.label_shorttapduration.Location = new System.Drawing.Point(10, 290);
            this.label_shorttapduration.Size = new System.Drawing.Size(290, 20);
            this.label_shorttapduration.Text = "short tap duration : -";
            // label_multipletapcount
            this.label_multipletapcount.Name = "label_multipletapcount";
            this.label_multipletapcount.Location = new System.Drawing.Point(610, 260);
            this.label_multipletapcount.Size = new System.Drawing.Size(290, 20);
            this.label_multipletapcount.Text = "multiple tap count : -";
            // label_longtapcount
            this.label_longtapcount.Name = "label_longtapcount";
            this.label_longtapcount.Location = new System.Drawing.Point(310, 260);
            this.label_longtapcount.Size = new System.Drawing.Size(290, 20);
            this.label_longtapcount.Text = "long tap count : -";
            // label_shorttapcount
            this.label_shorttapcount.Name = "label_shorttapcount";
            this.label_shorttapcount.Location = new System.Drawing.Point(10, 260);
            this.label_shorttapcount.Size = new System.Drawing.Size(290, 20);
            this.label_shorttapcount.Text = "short tap count : -";
            // numericUpDown_idleduration
            this.numericUpDown_idleduration.Name = "numericUpDown_idleduration";
            this.numericUpDown_idleduration.Location = new System.Drawing.Point(200, 350);
            this.numericUpDown_idleduration.Size = new System.Drawing.Size(160, 24);
            this.numericUpDown_idleduration.Maximum = new decimal(255);
            // label_button1_Off_brightness
            this.label_button1_Off_brightness.Name = "label_button1_Off_brightness";
            this.label_button1_Off_brightness.Text = "-";
            this.label_button1_Off_brightness.Size = new System.Drawing.Size(105, 28);
            // label_button2_Off_brightness
            this.label_button2_Off_brightness.Name = "label_button2_Off_brightness";
            this.label_button2_Off_brightness.Text = "-";
            this.label_button2_Off_brightness.Size = new System.Drawing.Size(105, 28);
            // label_button3_Off_brightness
            this.label_button3_Off_brightness.Name = "label_button3_Off_brightness";
            this.label_button3_Off_brightness.Text = "-";
            this.label_button3_Off_brightness.Size = new System.Drawing.Size(105, 28);
            // label_button4_Off_brightness
            this.label_button4_Off_brightness.Name = "label_button4_Off_brightness";
            this.label_button4_Off_brightness.Text = "-";
            this.label_button4_Off_brightness.Size = new System.Drawing.Size(105, 28);
            // label_button5_Off_brightness
            this.label_button5_Off_brightness.Name = "label_button5_Off_brightness";
            this.label_button5_Off_brightness.Text = "-";
            this.label_button5_Off_brightness.Size = new System.Drawing.Size(105, 28);
            // numericUpDown_standby
            this.numericUpDown_standby.Name = "numericUpDown_standby";
            this.numericUpDown_standby.Location = new System.Drawing.Point(200, 384);
            this.numericUpDown_standby.Size = new System.Drawing.Size(160, 24);
            this.numericUpDown_standby.Maximum = new decimal(255);
            // label33
            this.label33.Name = "label33";
            this.label33.Location = new System.Drawing.Point(10, 387);
            this.label33.Size = new System.Drawing.Size(180, 20);
            this.label33.Text = "Standby (s)";
            // checkBox_standbymode
            this.checkBox_standbymode.Name = "checkBox_standbymode";
            this.checkBox_standbymode.Location = new System.Drawing.Point(400, 10);
            this.checkBox_standbymode.Size = new System.Drawing.Size(200, 24);
            this.checkBox_standbymode.Text = "Night mode";
            // tabPage7
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Text = "Colours";
            this.tabPage7.BackColor = System.Drawing.Color.FromArgb(33, 37, 43);
            // button_update_custom_color
            this.button_update_custom_color.Name = "button_update_custom_color";
            this.button_update_custom_color.Location = new System.Drawing.Point(290, 115);
            this.button_update_custom_color.Size = new System.Drawing.Size(120, 30);
            this.button_update_custom_color.Text = "Update";
            this.button_update_custom_color.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_update_custom_color.Click += new System.EventHandler(this.button_update_custom_color_Click);
            // textBox_blue_saturation
            this.textBox_blue_saturation.Name = "textBox_blue_saturation";
            this.textBox_blue_saturation.Location = new System.Drawing.Point(170, 118);
            this.textBox_blue_saturation.Size = new System.Drawing.Size(100, 24);
            this.textBox_blue_saturation.Text = "0";
            // label35
            this.label35.Name = "label35";
            this.label35.Location = new System.Drawing.Point(10, 121);
            this.label35.Size = new System.Drawing.Size(150, 20);
            this.label35.Text = "Blue";
            // textBox_green_saturation
            this.textBox_green_saturation.Name = "textBox_green_saturation";
            this.textBox_green_saturation.Location = new System.Drawing.Point(170, 84);
            this.textBox_green_saturation.Size = new System.Drawing.Size(100, 24);
            this.textBox_green_saturation.Text = "0";
            // label36
            this.label36.Name = "label36";
            this.label36.Location = new System.Drawing.Point(10, 87);
            this.label36.Size = new System.Drawing.Size(150, 20);
            this.label36.Text = "Green";
            // textBox_red_saturation
            this.textBox_red_saturation.Name = "textBox_red_saturation";
            this.textBox_red_saturation.Location = new System.Drawing.Point(170, 50);
            this.textBox_red_saturation.Size = new System.Drawing.Size(100, 24);
            this.textBox_red_saturation.Text = "0";
            // label38
            this.label38.Name = "label38";
            this.label38.Location = new System.Drawing.Point(10, 53);
            this.label38.Size = new System.Drawing.Size(150, 20);
            this.label38.Text = "Red";
            // comboBox_custom_color
            this.comboBox_custom_color.Name = "comboBox_custom_color";
            this.comboBox_custom_color.Location = new System.Drawing.Point(170, 10);
            this.comboBox_custom_color.Size = new System.Drawing.Size(160, 24);
            this.comboBox_custom_color.Items.AddRange(new object[] { "Custom 1", "Custom 2", "Custom 3", "Custom 4" });
            this.comboBox_custom_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // label39
            this.label39.Name = "label39";
            this.label39.Location = new System.Drawing.Point(10, 13);
            this.label39.Size = new System.Drawing.Size(150, 20);
            this.label39.Text = "Custom colour";
            // label41
            this.label41.Name = "label41";
            this.label41.Location = new System.Drawing.Point(600, 13);
            this.label41.Size = new System.Drawing.Size(120, 20);
            this.label41.Text = "Off colour";
            // label40
            this.label40.Name = "label40";
            this.label40.Location = new System.Drawing.Point(450, 13);
            this.label40.Size = new System.Drawing.Size(120, 20);
            this.label40.Text = "On colour";
            // comboBox_1_on_color
            this.comboBox_1_on_color.Name = "comboBox_1_on_color";
            this.comboBox_1_on_color.Location = new System.Drawing.Point(450, 74);
            this.comboBox_1_on_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_1_on_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_1_on_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // comboBox_1_off_color
            this.comboBox_1_off_color.Name = "comboBox_1_off_color";
            this.comboBox_1_off_color.Location = new System.Drawing.Point(600, 74);
            this.comboBox_1_off_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_1_off_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_1_off_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // comboBox_2_on_color
            this.comboBox_2_on_color.Name = "comboBox_2_on_color";
            this.comboBox_2_on_color.Location = new System.Drawing.Point(450, 108);
            this.comboBox_2_on_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_2_on_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_2_on_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // comboBox_2_off_color
            this.comboBox_2_off_color.Name = "comboBox_2_off_color";
            this.comboBox_2_off_color.Location = new System.Drawing.Point(600, 108);
            this.comboBox_2_off_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_2_off_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_2_off_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // comboBox_3_on_color
            this.comboBox_3_on_color.Name = "comboBox_3_on_color";
            this.comboBox_3_on_color.Location = new System.Drawing.Point(450, 142);
            this.comboBox_3_on_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_3_on_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_3_on_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // comboBox_3_off_color
            this.comboBox_3_off_color.Name = "comboBox_3_off_color";
            this.comboBox_3_off_color.Location = new System.Drawing.Point(600, 142);
            this.comboBox_3_off_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_3_off_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_3_off_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // comboBox_4_on_color
            this.comboBox_4_on_color.Name = "comboBox_4_on_color";
            this.comboBox_4_on_color.Location = new System.Drawing.Point(450, 176);
            this.comboBox_4_on_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_4_on_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_4_on_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // comboBox_4_off_color
            this.comboBox_4_off_color.Name = "comboBox_4_off_color";
            this.comboBox_4_off_color.Location = new System.Drawing.Point(600, 176);
            this.comboBox_4_off_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_4_off_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_4_off_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // comboBox_5_on_color
            this.comboBox_5_on_color.Name = "comboBox_5_on_color";
            this.comboBox_5_on_color.Location = new System.Drawing.Point(450, 210);
            this.comboBox_5_on_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_5_on_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_5_on_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // comboBox_5_off_color
            this.comboBox_5_off_color.Name = "comboBox_5_off_color";
            this.comboBox_5_off_color.Location = new System.Drawing.Point(600, 210);
            this.comboBox_5_off_color.Size = new System.Drawing.Size(130, 24);
            this.comboBox_5_off_color.Items.AddRange(new object[] { "Off", "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" });
            this.comboBox_5_off_color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // button_colorpicker
            this.button_colorpicker.Name = "button_colorpicker";
            this.button_colorpicker.Location = new System.Drawing.Point(290, 47);
            this.button_colorpicker.Size = new System.Drawing.Size(120, 30);
            this.button_colorpicker.Text = "Pick";
            this.button_colorpicker.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_colorpicker.Click += new System.EventHandler(this.button_colorpicker_Click);
            this.Controls.Add(this.groupBox_LDSU);
            this.groupBox_LDSU.Controls.Add(this.label_UUID);
            this.groupBox_LDSU.Controls.Add(this.textBox_UUID);
            this.groupBox_LDSU.Controls.Add(this.textBox_productName);
            this.groupBox_LDSU.Controls.Add(this.label_produstName);
            this.groupBox_LDSU.Controls.Add(this.label_ldsuID);
            this.Controls.Add(this.panel_workSpace);
            this.groupBox_LDSU.Controls.Add(this.textBox_termination);
            this.groupBox_LDSU.Controls.Add(this.label1);
            this.groupBox_LDSU.Controls.Add(this.textBox_DevID);
            this.groupBox_LDSU.Controls.Add(this.label_ldsuStatus);
            this.groupBox_LDSU.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.button_log);
            this.tabPage1.Controls.Add(this.richTextBox_logger);
            this.tabPage1.Controls.Add(this.button_back);
            this.tabPage1.Controls.Add(this.button_test);
            this.groupBox_LDSU.Controls.Add(this.label_Voltage);
            this.groupBox_LDSU.Controls.Add(this.label_eeprom);
            this.groupBox_LDSU.Controls.Add(this.label_pollingInterval);
            this.groupBox_LDSU.Controls.Add(this.textBox_pollingInterval);
            this.tabPage1.Controls.Add(this.fcc_checkBox);
            this.tabPage1.Controls.Add(this.checkBox_buzzer);
            this.tabPage1.Controls.Add(this.checkBox_press);
            this.tabPage1.Controls.Add(this.label_button_CS1_CS4);
            this.tabPage1.Controls.Add(this.checkBox_rgb);
            this.panel_workSpace.Controls.Add(this.tabControl1);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabPage3.Controls.Add(this.groupBox2);
            this.groupBox2.Controls.Add(this.button_update_single);
            this.groupBox2.Controls.Add(this.textBox_led7);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.comboBox_led7);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.textBox_led6);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.comboBox_led6);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.textBox_led5);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.comboBox_led5);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.textBox_led4);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.comboBox_led4);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.textBox_led3);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.comboBox_led3);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.textBox_led2);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.comboBox_led2);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.textBox_led1);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.comboBox_led1);
            this.groupBox2.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.label_button_CS7);
            this.tabPage1.Controls.Add(this.label_button_CS6);
            this.tabPage1.Controls.Add(this.label_button_CS3_CS5);
            this.tabPage1.Controls.Add(this.label_button_CS2);
            this.tabPage1.Controls.Add(this.checkBox_leddriver);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabPage2.Controls.Add(this.comboBox_buzzerenable);
            this.tabPage2.Controls.Add(this.label23);
            this.tabPage2.Controls.Add(this.button_save);
            this.tabPage2.Controls.Add(this.label20);
            this.tabPage2.Controls.Add(this.label24);
            this.tabPage2.Controls.Add(this.comboBox_buttoncoloron);
            this.tabPage2.Controls.Add(this.label26);
            this.tabPage2.Controls.Add(this.label25);
            this.tabPage2.Controls.Add(this.comboBox_buttoncoloroff);
            this.tabPage2.Controls.Add(this.comboBox_touchgestures);
            this.tabPage2.Controls.Add(this.label27);
            this.tabPage2.Controls.Add(this.textBox_touchdurationlong);
            this.tabPage2.Controls.Add(this.label29);
            this.tabPage2.Controls.Add(this.textBox_touchdurationshort);
            this.tabPage2.Controls.Add(this.label28);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tableLayoutPanel1.Controls.Add(this.label_button5_On_brightness, 6, 5);
            this.tableLayoutPanel1.Controls.Add(this.label_button5_coloroff, 5, 5);
            this.tableLayoutPanel1.Controls.Add(this.label_button5_coloron, 4, 5);
            this.tableLayoutPanel1.Controls.Add(this.label_button4_On_brightness, 6, 4);
            this.tableLayoutPanel1.Controls.Add(this.label_button4_coloroff, 5, 4);
            this.tableLayoutPanel1.Controls.Add(this.label_button4_coloron, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.label_button3_On_brightness, 6, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_button3_coloroff, 5, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_button3_coloron, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_button2_On_brightness, 6, 2);
            this.tableLayoutPanel1.Controls.Add(this.label_button2_coloroff, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.label_button2_coloron, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.label_button1_On_brightness, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.label_button1_coloroff, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.label_button1_coloron, 4, 1);
            this.tabPage4.Controls.Add(this.tableLayoutPanel1);
            this.tableLayoutPanel1.Controls.Add(this.label22, 4, 0);
            this.tableLayoutPanel1.SetColumnSpan(this.label22, 4);
            this.label22.Size = new System.Drawing.Size(420, 28);
            this.tableLayoutPanel1.Controls.Add(this.label_button5_gestures, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.label_button4_gestures, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.label_button3_gestures, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_button2_gestures, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.label_button1_gestures, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label_button5_state, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label_button4_state, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label_button3_state, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.button5_off, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.button4_off, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.button3_off, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_button1_state, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.button2_off, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.button1_off, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label21, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.button5_on, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.button4_on, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.button2_on, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.button1_on, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.button3_on, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_button2_state, 0, 2);
            this.tabPage2.Controls.Add(this.label32);
            this.tabPage2.Controls.Add(this.label_buttonoption);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabPage5.Controls.Add(this.button_select);
            this.tabPage5.Controls.Add(this.textBox_snsfile);
            this.tabPage5.Controls.Add(this.label_sensortype);
            this.tabPage5.Controls.Add(this.button_update);
            this.tabPage2.Controls.Add(this.comboBox_dimmermode);
            this.tabPage2.Controls.Add(this.label30);
            this.tabPage5.Controls.Add(this.textBox_uuid_update);
            this.tabPage5.Controls.Add(this.label31);
            this.tabPage2.Controls.Add(this.label_button);
            this.tabPage2.Controls.Add(this.textBox_touchdurationmultitap);
            this.tabPage2.Controls.Add(this.label34);
            this.groupBox_LDSU.Controls.Add(this.label_header);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabPage6.Controls.Add(this.label_uds_proximity);
            this.tabPage6.Controls.Add(this.label_uds_b4_status);
            this.tabPage6.Controls.Add(this.label_uds_b1_status);
            this.tabPage6.Controls.Add(this.label_uds_b3_status);
            this.tabPage6.Controls.Add(this.label_uds_b2_status);
            this.tabPage6.Controls.Add(this.label_uds_b5_status);
            this.tabPage6.Controls.Add(this.label37);
            this.tabPage6.Controls.Add(this.checkBox_UDS);
            this.tabPage2.Controls.Add(this.numericUpDown_dimbrightness);
            this.tabPage2.Controls.Add(this.numericUpDown_buttonbrightness);
            this.tabPage4.Controls.Add(this.label_multipletapduration);
            this.tabPage4.Controls.Add(this.label_longtapduration);
            this.tabPage4.Controls.Add(this.label_shorttapduration);
            this.tabPage4.Controls.Add(this.label_multipletapcount);
            this.tabPage4.Controls.Add(this.label_longtapcount);
            this.tabPage4.Controls.Add(this.label_shorttapcount);
            this.tabPage2.Controls.Add(this.numericUpDown_idleduration);
            this.tableLayoutPanel1.Controls.Add(this.label_button1_Off_brightness, 7, 1);
            this.tableLayoutPanel1.Controls.Add(this.label_button2_Off_brightness, 7, 2);
            this.tableLayoutPanel1.Controls.Add(this.label_button3_Off_brightness, 7, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_button4_Off_brightness, 7, 4);
            this.tableLayoutPanel1.Controls.Add(this.label_button5_Off_brightness, 7, 5);
            this.tabPage2.Controls.Add(this.numericUpDown_standby);
            this.tabPage2.Controls.Add(this.label33);
            this.tabPage2.Controls.Add(this.checkBox_standbymode);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabPage7.Controls.Add(this.button_update_custom_color);
            this.tabPage7.Controls.Add(this.textBox_blue_saturation);
            this.tabPage7.Controls.Add(this.label35);
            this.tabPage7.Controls.Add(this.textBox_green_saturation);
            this.tabPage7.Controls.Add(this.label36);
            this.tabPage7.Controls.Add(this.textBox_red_saturation);
            this.tabPage7.Controls.Add(this.label38);
            this.tabPage7.Controls.Add(this.comboBox_custom_color);
            this.tabPage7.Controls.Add(this.label39);
            this.tabPage7.Controls.Add(this.label41);
            this.tabPage7.Controls.Add(this.label40);
            this.tabPage7.Controls.Add(this.comboBox_1_on_color);
            this.tabPage7.Controls.Add(this.comboBox_1_off_color);
            this.tabPage7.Controls.Add(this.comboBox_2_on_color);
            this.tabPage7.Controls.Add(this.comboBox_2_off_color);
            this.tabPage7.Controls.Add(this.comboBox_3_on_color);
            this.tabPage7.Controls.Add(this.comboBox_3_off_color);
            this.tabPage7.Controls.Add(this.comboBox_4_on_color);
            this.tabPage7.Controls.Add(this.comboBox_4_off_color);
            this.tabPage7.Controls.Add(this.comboBox_5_on_color);
            this.tabPage7.Controls.Add(this.comboBox_5_off_color);
            this.tabPage7.Controls.Add(this.button_colorpicker);
            // CTP40
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(33, 37, 43);
            this.ForeColor = System.Drawing.Color.White;
            this.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.ClientSize = new System.Drawing.Size(960, 680);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "CTP40";
            this.Text = "CTP40 touch panel";
            this.ResumeLayout(false);
        }
    }
}
