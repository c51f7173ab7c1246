/*
 * Defines the fixed binary layouts of per-application configuration records, each paired with a
 * numeric application id and a length constant. Every record starts with the same 4-byte header: a
 * 2-byte appid at offset 0, a ver byte at offset 2 and a len byte at offset 3. For each record
 * with a *_LEN constant, that constant equals the struct's Size minus APP_HEADER_LEN, so len
 * counts only the bytes after the header. Ids with the same high nibble as one of the APP_GEN_*
 * constants (0x1000, 0x2000, 0x4000, 0x8000) fall in that group. Explicit offsets fix every
 * field's position, so a record can be mapped directly onto raw bytes.
 */
namespace CalmeFen.ApplicationType
{
 public partial class ApplicationType
 {
  /// <summary>
  /// Size of the shared header (appid 2 bytes, ver 1, len 1). Adding it to a *_LEN constant gives
  /// the full struct Size, e.g. 14 + 4 = 18 for Water_Level.
  /// </summary>
  public const byte APP_HEADER_LEN = 0x04;
  /*******************************************************************************
   * Generic & System Module Design
   ******************************************************************************/
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 5)]
  public struct Generic
  {
   /// <summary>
   /// The header fields come first in every struct, so any record can be read as Generic to get
   /// appid, ver and len before picking the full type.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;
   /// <summary>
   /// chan is the only field after the header, which matches APP_GEN_LEN = 1 and the Size of 5.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;
  };

  /// <summary>
  /// A single byte, so it fits the one-byte ver field at offset 2 of each record.
  /// </summary>
  public const byte APP_VERSION = 0x10;

  /// <summary>
  /// Group base ids. Their high nibbles (1, 2, 4, 8) are the same as the high nibble of every
  /// specific id declared after them in the matching group.
  /// </summary>
  public const ushort APP_GEN_AIN = 0x1000;
  public const ushort APP_GEN_AOUT = 0x2000;
  public const ushort APP_GEN_DIN = 0x4000;
  public const ushort APP_GEN_DOUT = 0x8000;
  /// <summary>
  /// LOOP and TIMER keep the 0x8000 group nibble and add a low sequence number, as every specific
  /// id does.
  /// </summary>
  public const ushort APP_GEN_DOUT_LOOP = 0x8001;
  public const ushort APP_GEN_DOUT_TIMER = 0x8002;
  /// <summary>
  /// Payload length of Generic: 5 bytes total minus the 4-byte header leaves only chan.
  /// </summary>
  public const byte APP_GEN_LEN = 0x01;

  /*******************************************************************************
   * Water Level Module Design
   ******************************************************************************/
  public const ushort APP_WATER_LEVEL = 0x1001;
  /// <summary>
  /// 18-byte struct minus 4-byte header. The payload is chan and max_vdd (1 byte each), five
  /// ushorts (10 bytes) and offset_mv (2 bytes), which totals 14.
  /// </summary>
  public const byte APP_WATER_LEVEL_LEN = 14;
  /// <summary>
  /// Offsets run without gaps from 0 to 18, and every ushort or short sits at an even offset.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 18)]
  public struct Water_Level
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;         // application id
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;             // application version
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;             // app len
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;            // analog input channel
   [System.Runtime.InteropServices.FieldOffset(5)]
   public byte max_vdd;         // in 100mV eg if VDD = 3.3V max_vdd is 33 maximum value is 5v or 50
   [System.Runtime.InteropServices.FieldOffset(6)]
   public ushort min_depth_adc;       // in adc numbers from 0 to min_depth
   [System.Runtime.InteropServices.FieldOffset(8)]
   public ushort max_depth_adc;       // in adc numbers from min_depth to max_depth may be greater than adc MAX value 
   [System.Runtime.InteropServices.FieldOffset(10)]
   public ushort min_depth_mv;        // in mv demand 0-min_depth
   [System.Runtime.InteropServices.FieldOffset(12)]
   public ushort max_depth_mv;        // in mv demand min_depth - max_depth
   [System.Runtime.InteropServices.FieldOffset(14)]
   public ushort max_depth;           // in mm
   /// <summary>
   /// This is the only signed field in the record. It holds -32768 to 32767 mV, so the adjustment
   /// can go below zero.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(16)]
   public short offset_mv;        // in mv
  };

  /*******************************************************************************
   * Wind Vane Module Design
   ******************************************************************************/
  public const ushort APP_WIND_VANE = 0x1002;
  /// <summary>
  /// 34 = chan (1) + step (1) + 16 ushorts (32). Added to the header, that gives Size 38.
  /// </summary>
  public const byte APP_WIND_VANE_LEN = 34;
  /// <summary>
  /// The struct is declared unsafe because the fixed-size adc buffer needs it. Indexing that buffer
  /// is not bounds-checked.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 38)]
  public unsafe struct Wind_Vane
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;         // analog input channel
   [System.Runtime.InteropServices.FieldOffset(5)]
   public byte step;         // step size 10 or 100 to maintain precision
   /// <summary>
   /// The 16 ushort values fill bytes 6 through 37, ending exactly at Size 38.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(6)]
   public fixed ushort adc[16];     // array of adc values
  };

  /*******************************************************************************
   * Wind Speed HW 918
   ******************************************************************************/
  public const ushort APP_WIND_SPEED_HW = 0x1003;
  /// <summary>
  /// 14-byte struct minus the header: chan and temp (1 byte each) plus four ushorts (8 bytes) make
  /// 10.
  /// </summary>
  public const byte APP_WIND_SPEED_HW_LEN = 10;
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 14)]
  public struct Wind_Speed_HW
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;         // application id
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;             // application version
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;             // app len
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;            // analog input channel
   /// <summary>
   /// A second channel number, read separately from chan in the same record.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(5)]
   public byte temp;            // temp adc channel
   [System.Runtime.InteropServices.FieldOffset(6)]
   public ushort zerowind;    // Voltage of zero wind in mV
   [System.Runtime.InteropServices.FieldOffset(8)]
   public ushort min_kmh;    // kmh min end of 0.4V
   [System.Runtime.InteropServices.FieldOffset(10)]
   public ushort max_kmh;    // kmh max end of 2.0V
   /// <summary>
   /// The last field, at bytes 12–13, which closes the 14-byte Size.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(12)]
   public ushort adc_0deg;   // adc when temperature is 0C
  };

  /*******************************************************************************
   * Wind Speed Temperature 
   ******************************************************************************/
  public const ushort APP_WIND_SPEED_TEMP = 0x1004;
  /// <summary>
  /// No *_LEN constant is declared for this record. Its 5-byte layout is identical to Generic, so
  /// its payload is only chan.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 5)]
  public struct Wind_Speed_Temp
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;            // analog input channel
  };

  /// <summary>
  /// An id with no struct in this file. Its 0x1 high nibble puts it in the APP_GEN_AIN group.
  /// </summary>
  public const ushort APP_WEIGHT_GAUGE = 0x1005;

  /*******************************************************************************
   * Dimmer 0 to 10V 
   ******************************************************************************/
  public const ushort APP_DIMMER_0TO10V = 0x2001;
  /// <summary>
  /// 44 = chan (1) + rsvd (1) + 21 ushorts (42). Adding the header gives Size 48.
  /// </summary>
  public const byte APP_DIMMER_0TO10V_LEN = 44;
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 48)]
  public unsafe struct Dimmer_0to10V
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;
   /// <summary>
   /// rsvd pads the record so that the ushort array starts at the even offset 6.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(5)]
   public byte rsvd;
   /// <summary>
   /// 21 entries take bytes 6 through 47. Going past index 20 would run beyond the 48-byte record.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(6)]
   public fixed ushort pwm[21];
  };


  /*******************************************************************************
   * Dimmer 1 to 10V 
   ******************************************************************************/
  public const ushort APP_DIMMER_1TO10V = 0x2002;
  /// <summary>
  /// Same layout as Dimmer_0to10V but with 22 pwm entries: 2 + 44 = 46, so Size is 50.
  /// </summary>
  public const byte APP_DIMMER_1TO10V_LEN = 46;
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 50)]
  public unsafe struct Dimmer_1to10V
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;
   [System.Runtime.InteropServices.FieldOffset(5)]
   public byte rsvd;
   /// <summary>
   /// 22 entries take bytes 6 through 49.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(6)]
   public fixed ushort pwm[22];
  };

  /*******************************************************************************
   * Tunable White
   ******************************************************************************/
  public const ushort APP_TUNABLE_WHITE = 0x2003;
  /// <summary>
  /// 50 = chan and rsvd (2) + two colour-temperature ushorts (4) + 22 ushorts (44). Adding the
  /// header gives Size 54.
  /// </summary>
  public const byte APP_TUNABLE_WHITE_LEN = 50;
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 54)]
  public unsafe struct Tunable_White
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;
   [System.Runtime.InteropServices.FieldOffset(5)]
   public byte rsvd;
   [System.Runtime.InteropServices.FieldOffset(6)]
   public ushort min_colour_temp;   // colour temp 2700 to 6500K
   [System.Runtime.InteropServices.FieldOffset(8)]
   public ushort max_colour_temp;   // colour temp 2700 to 6500K
   /// <summary>
   /// The array starts at offset 10, after the two colour-temperature fields at 6 and 8, and ends
   /// at byte 53.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(10)]
   public fixed ushort pwm_tunable[22];
  };

  /*******************************************************************************
   * Tunable White With Dimmer
   ******************************************************************************/
  public const ushort APP_TUNABLE_WHITE_DIMMER = 0x2004;
  /// <summary>
  /// 94 = 2 + 4 + 44 + 44: the Tunable_White payload plus a second 22-entry array. Adding the
  /// header gives Size 98.
  /// </summary>
  public const byte APP_TUNABLE_WHITE_DIMMER_LEN = 94;
  /// <summary>
  /// Bytes 0 through 53 match Tunable_White exactly. The extra dimmable array follows them.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 98)]
  public unsafe struct Tunable_White_Dimmer
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;
   [System.Runtime.InteropServices.FieldOffset(5)]
   public byte rsvd;
   [System.Runtime.InteropServices.FieldOffset(6)]
   public ushort min_colour_temp;   // colour temp 2700 to 6500K
   [System.Runtime.InteropServices.FieldOffset(8)]
   public ushort max_colour_temp;   // colour temp 2700 to 6500K
   [System.Runtime.InteropServices.FieldOffset(10)]
   public fixed ushort pwm_tunable[22];
   /// <summary>
   /// 54 = 10 + 22 × 2, so this array starts right after pwm_tunable with no overlap and ends at
   /// byte 97.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(54)]
   public fixed ushort pwm_dimmable[22];
  };

  /*******************************************************************************
   * CTP 40
   ******************************************************************************/
  public const ushort APP_CTP40_BTN = 0x4001;

  /*******************************************************************************
   * Wind Speed Cup
   ******************************************************************************/
  public const ushort APP_WIND_SPEED_CUP = 0x4002;
  /// <summary>
  /// 6 = chan and rsvd (2) + rate and exp (4). Adding the header gives Size 10.
  /// </summary>
  public const byte APP_WIND_SPEED_CUP_LEN = 6;
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 10)]
  public struct Wind_Speed_Cup
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;
   [System.Runtime.InteropServices.FieldOffset(5)]
   public byte rsvd;
   [System.Runtime.InteropServices.FieldOffset(6)]
   public ushort rate;
   [System.Runtime.InteropServices.FieldOffset(8)]
   public ushort exp;
  };

  /*******************************************************************************
   * Rain Gauge
   ******************************************************************************/
  public const ushort APP_RAIN_GAUGE = 0x4003;
  /// <summary>
  /// Same byte layout and length as Wind_Speed_Cup. The two records differ only by appid.
  /// </summary>
  public const byte APP_RAIN_GAUGE_LEN = 6;
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 10)]
  public struct Rain_Gauge
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;
   [System.Runtime.InteropServices.FieldOffset(4)]
   public byte chan;
   [System.Runtime.InteropServices.FieldOffset(5)]
   public byte rsvd;
   [System.Runtime.InteropServices.FieldOffset(6)]
   public ushort rate;         // rate in ms time for pulses
   [System.Runtime.InteropServices.FieldOffset(8)]
   public ushort exp;         // exposure time in ms
  };

  /*******************************************************************************
   * Switch
   ******************************************************************************/
  public const ushort APP_SWITCH = 0x4004;

  /// <summary>
  /// An id with no struct in this file. It sits between the 4-wire ids in the 0x8000 group.
  /// </summary>
  public const ushort APP_MOTOR_3WIRE = 0x8003;
  /*******************************************************************************
   * 4 Wire Motor
   ******************************************************************************/
  public const ushort APP_MOTOR_4WIRE = 0x8004;
  /// <summary>
  /// 10 bytes = five ushorts (cfg, two guard times, time_onoff, appref). Adding the header gives
  /// Size 14.
  /// </summary>
  public const byte APP_MOTOR_4WIRE_LEN = 10;
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 14)]
  public struct Motor_4wire
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;         // Application ID
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;             // apllication version 
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;             // length of applciation 
   /// <summary>
   /// Motor records have no chan byte. cfg takes bytes 4–5, the place where other records keep chan
   /// and rsvd.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(4)]
   public ushort cfg;           // Module configuration 2 bits for motor pattern etc
   [System.Runtime.InteropServices.FieldOffset(6)]
   public ushort time_onoff;      // time in ms for on and for off settings *(time)
   [System.Runtime.InteropServices.FieldOffset(8)]
   public ushort grd_time_onoff;   // time in ms for deactivation of on before off
   [System.Runtime.InteropServices.FieldOffset(10)]
   public ushort grd_time_offon;   // time in ms for deactivation of on before off
   /// <summary>
   /// The last field, at bytes 12–13, which closes the 14-byte record.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(12)]
   public ushort appref;        // App number of the first pin,id  of second  pin = appref+1
  }

  /*******************************************************************************
   * 4 Wire Motor SPST
   ******************************************************************************/
  public const ushort APP_MOTOR_4WIRE_SPST = 0x8005;
  /// <summary>
  /// Same length, offsets and field set as Motor_4wire. Only the appid 0x8005 tells the two apart.
  /// </summary>
  public const byte APP_MOTOR_4WIRE_SPST_LEN = 10;
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 14)]
  public struct Motor_4wire_SPST
  {
   [System.Runtime.InteropServices.FieldOffset(0)]
   public ushort appid;         // Application ID
   [System.Runtime.InteropServices.FieldOffset(2)]
   public byte ver;             // apllication version 
   [System.Runtime.InteropServices.FieldOffset(3)]
   public byte len;             // length of applciation 
   [System.Runtime.InteropServices.FieldOffset(4)]
   public ushort cfg;           // Module configuration 2 bits for motor pattern etc
   [System.Runtime.InteropServices.FieldOffset(6)]
   public ushort time_onoff;      // time in ms for on and for off settings *(time)
   [System.Runtime.InteropServices.FieldOffset(8)]
   public ushort grd_time_onoff;   // time in ms for deactivation of on before off
   [System.Runtime.InteropServices.FieldOffset(10)]
   public ushort grd_time_offon;   // time in ms for deactivation of on before off
   /// <summary>
   /// Like every multi-byte field here, it sits at an even offset, and it ends the record at Size
   /// 14.
   /// </summary>
   [System.Runtime.InteropServices.FieldOffset(12)]
   public ushort appref;        // App number of the first pin,id  of second  pin = appref+1
  }
 }
}
