/*
 * Holds the fixed texts shown in the tool's message dialogs, grouped by area: device memory and
 * channel settings, bus connection, project files, firmware, calibration, and the per-device test
 * and application commands. Being compile-time constants, they are copied into each place that
 * uses them.
 */
namespace CalmeFen.Messages
{
    /// <summary>
    /// The texts the tool shows in its message dialogs.
    /// </summary>
    public static class LDSMessages
    {
        public const string LDSU_LOAD_I2C_DEVICE_INFO_FAIL = "The I2C device information of this LDSU could not be read.";
        public const string LDSU_APPLICATION_NOT_ENOUGH_SPACE = "Not enough space is left in the application data for this setting.";
        public const string LDSU_BOTH_CHAN_SETTING_CHANGE = "The settings of both channels will be changed. Continue?";
        /// <summary>
        /// The channel texts come in pairs for channel 1 and channel 2; in the "same setting" pair
        /// each text names the other channel, the one that already holds the application.
        /// </summary>
        public const string LDSU_CHAN1_SAME_SETTING_AS_CHAN2 = "Channel 2 already has this application. Use the same settings for channel 1?";
        public const string LDSU_CHAN2_SAME_SETTING_AS_CHAN1 = "Channel 1 already has this application. Use the same settings for channel 2?";
        public const string LDSU_CHAN1_SETTING_CHANGE = "The setting of channel 1 will be changed. Continue?";
        public const string LDSU_CHAN2_SETTING_CHANGE = "The setting of channel 2 will be changed. Continue?";
        /// <summary>
        /// The two Tunable White + Dimmer texts cover one application occupying both outputs,
        /// asking before it is cleared or changed.
        /// </summary>
        public const string LDSU_CHANGE_TUNABLE_WHITLE_DIMMER_SETTING = "Tunable White + Dimmer uses both outputs; changing it clears both. Continue?";
        public const string LDSU_TUNABLE_WHITE_DIMMER_ALREADY_SETUP = "Tunable White + Dimmer is already set up on both outputs. Change its settings?";
        /// <summary>
        /// Here the pairing is crossed: the CH1 text reports input 2 cleared, and the CH2 text
        /// reports input 1 cleared.
        /// </summary>
        public const string WIND_SPEED_HOT_WIRE_TEMPERATURE_CHANGE_CH1 = "Hot wire wind speed with temperature uses both inputs; the setting of input 2 was cleared.";
        public const string WIND_SPEED_HOT_WIRE_TEMPERATURE_CHANGE_CH2 = "Hot wire wind speed with temperature uses both inputs; the setting of input 1 was cleared.";
        public const string LDSBUS_PORT_OPEN_FAIL = "The port could not be opened. Pick the bus adapter's port in Settings.";
        public const string LDSBUS_NO_DEVICE_FOUND = "No device answered on the bus.";
        public const string LDSBUS_DEVICE_NOT_RESPONDING = "The device is not responding; it is shown offline.";
        public const string PROJECT_FILE_INVALID = "The file is not an LDSU or LDSBus project.";
        public const string LDSU_NO_IMAGE = "The project holds no memory image yet. Read it from the device first.";
        public const string LDSU_WRITE_DONE = "The memory image is written to the device.";
        public const string FIRMWARE_UPDATE_PASS = "The firmware update succeeded.";
        public const string FIRMWARE_UPDATE_FAIL = "The firmware update failed.";
        /// <summary>
        /// {0} is a composite-format placeholder; a text shown without formatting displays it
        /// literally.
        /// </summary>
        public const string CALIBRATION_FIELD_NOT_A_NUMBER = "The field {0} must hold a number.";
        public const string CALIBRATION_NONE = "This device type has no calibration.";
        public const string CALIBRATION_UNCHANGED = "The calibration was abandoned; the device is unchanged.";
        /// <summary>
        /// Ends with a colon, leading into whatever text is placed after it.
        /// </summary>
        public const string CALIBRATION_WRITTEN = "The new calibration record is written to the device:";
        public const string HONDE_CALIBRATION_FAIL = "The sensor behind the bridge adapter did not take the calibration.";
        /// <summary>
        /// These texts state accepted ranges and formats (1–247, 10–2550 ms, 0–100, 0–255, 32 hex
        /// digits); they stay accurate only while they match the checks that show them.
        /// </summary>
        public const string MODBUS_ADDRESS_INVALID = "The Modbus address must be a number from 1 to 247.";
        public const string TEST_ONE_TYPE = "Several devices are tested together only when they are of one type.";
        public const string CTP40_DURATION_INVALID = "A tap duration must be a number of ms from 10 to 2550.";
        public const string CTP40_BRIGHTNESS_INVALID = "A brightness must be a number from 0 to 100.";
        public const string CTP40_COLOUR_INVALID = "A colour saturation must be a number from 0 to 255.";
        public const string CTP40_UUID_INVALID = "A UUID must be 32 hexadecimal digits.";
        public const string CTP40_TEMPLATE_INVALID = "The sensor template file could not be read.";
        /// <summary>
        /// Placeholders are filled by index, not by their order in the text, so the fourth argument
        /// ({3}) appears before the second and third.
        /// </summary>
        public const string APPLICATION_SETTING_INVALID = "{0}: {3} value(s) from {1} to {2}, separated by commas.";
        public const string APPLICATION_CHANNELS_UNSET = "These channels have no application: {0}. Update anyway?";
        public const string APPLICATION_FIRMWARE_CONFLICT = "The chosen applications need different controller firmware.";
        public const string APPLICATION_NOT_IO_CONTROLLER = "Applications are set on an IO controller only.";
        public const string APPLICATION_WRITTEN = "The application image is written to the IO controller.";
        /// <summary>
        /// Unlike the other failure texts, this one announces a fallback to the built-in list
        /// rather than a stop.
        /// </summary>
        public const string LOAD_IOCONTROLLER_LIST_JSON_FAIL = "The IO controller application list could not be loaded; the built-in list is used.";
    }
}
