/*
 * Holds one set of sensor readings as plain settable properties: a voltage, a config byte, HDC
 * temperature and humidity in raw and float form, BH1730 lux, and ENS160 values.
 */
namespace CalmeFen.TestUtilis;
/// <summary>
/// Being a struct, each assignment or pass by value copies every property.
/// </summary>
public struct OtherSensorData
{
  public double VotageADC { get; set; }
  public byte SensorConfig { get; set; }
  public ushort HDC_Temp_Raw { get; set; }
  public float HDC_Temp { get; set; }
  public ushort HDC_Hum_Raw { get; set; }
  public float HDC_Hum { get; set; }
  public double BH1730_Lux { get; set; }
  public ushort ENS160_AQI { get; set; }
  public byte ENS160_Status { get; set; }
  public byte ENS160_OPMode { get; set; }
  public ushort ENS160_TVOC { get; set; }
  public ushort ENS160_CO2 { get; set; }
}
