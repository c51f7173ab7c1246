/*
 * Drives one BME680 sensor through a bus device's I2C relay and turns a single forced measurement
 * into temperature, humidity, pressure and gas resistance. PerformMeasurementBME680 selects the
 * device, checks the chip ID, reads the three calibration blocks, writes the measurement and
 * heater settings, waits, and reads the data block once. ParseCalibration, Compensate,
 * HeaterResistance and GasWait are static and do the register arithmetic without bus access, so
 * they can be run on captured bytes. The temperature Compensate computes feeds both its pressure
 * and humidity formulas.
 */
using System;
using System.Threading;
using LDSBuslib.Interface;
using LDSBuslib.Protocol;

namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    public enum Bme680Result
    {
        Success,
        /// <summary>
        /// Covers both an IOException from selecting the device and any register read that comes
        /// back null.
        /// </summary>
        NotResponding,
        WrongChip,
        /// <summary>
        /// The status register's new-data bit was still clear after the fixed wait.
        /// </summary>
        NoNewData,
    }

    /// <summary>
    /// Left all zero unless the measurement returns Success.
    /// </summary>
    public struct Bme680ReadResult
    {
        /// <summary>°C</summary>
        public double Temperature;
        /// <summary>%RH</summary>
        public double Humidity;
        /// <summary>Pa</summary>
        public double Pressure;
        /// <summary>Ω</summary>
        public double GasResistance;
    }

    /// <summary>
    /// The calibration parameters read from the chip's registers 0x8A–0xA1, 0xE1–0xEE and
    /// 0x00–0x04.
    /// </summary>
    public struct Bme680Calibration
    {
        /// <summary>
        /// Field types follow each register's signedness; par_h1 and par_h2 hold 12-bit values.
        /// </summary>
        public ushort par_t1, par_p1, par_h1, par_h2;
        public short par_t2, par_p2, par_p4, par_p5, par_p8, par_p9, par_g2;
        public sbyte par_t3, par_p3, par_p6, par_p7, par_h3, par_h4, par_h5, par_h7, par_g1, par_g3, res_heat_val, range_sw_err;
        public byte par_p10, par_h6, res_heat_range;
    }

    /// <summary>
    /// A BME680 gas sensor on a device's I2C bus, reached with the bus's relay frames at its
    /// address: reads its calibration, runs a forced measurement with 2x temperature, 16x
    /// pressure and 1x humidity oversampling, filter 3, heater at 320 °C for 150 ms, and
    /// compensates the readings with the chip's published floating-point formulas.
    /// </summary>
    public class Bme680
    {
        private const byte CHIP_ID = 0x61;
        private const byte REG_CHIP_ID = 0xD0, REG_STATUS = 0x1D, REG_CTRL_GAS_0 = 0x70, REG_CTRL_GAS_1 = 0x71, REG_CTRL_HUM = 0x72,
            REG_CTRL_MEAS = 0x74, REG_CONFIG = 0x75, REG_RES_HEAT_0 = 0x5A, REG_GAS_WAIT_0 = 0x64;
        /// <summary>
        /// Heater target in °C and its hold time in ms; the duration also sets the wait before the
        /// results are read.
        /// </summary>
        private const ushort HEATER_TEMPERATURE = 320, HEATER_DURATION = 150;
        /// <summary>
        /// The heater resistance is computed for a fixed 25 °C ambient, not for the measured
        /// temperature.
        /// </summary>
        private const double AMBIENT_TEMPERATURE = 25;

        /// <summary>
        /// Both tables have 16 entries and are indexed by the 4-bit gas range read with the
        /// measurement.
        /// </summary>
        private static readonly double[] GasRange1 = { 1, 1, 1, 1, 1, 0.99, 1, 0.992, 1, 1, 0.998, 0.995, 1, 0.99, 1, 1 };
        private static readonly double[] GasRange2 = { 8000000, 4000000, 2000000, 1000000, 499500.4995, 248262.1648, 125000, 63004.03226,
            31281.28128, 15625, 7812.5, 3906.25, 1953.125, 976.5625, 488.28125, 244.140625 };

        private readonly LDSBusInterface bus;
        /// <summary>
        /// id selects the bus device; address is the sensor's I2C address behind it.
        /// </summary>
        private readonly byte id, address;

        public Bme680(LDSBusInterface bus, byte id, byte i2cAddress)
        {
            this.bus = bus;
            this.id = id;
            address = i2cAddress;
        }

        public Bme680Result PerformMeasurementBME680(out Bme680ReadResult result)
        {
            result = new Bme680ReadResult();
            try
            {
                // Only IOException is mapped to NotResponding; any other exception from Select
                // propagates.
                Master.Select(bus, id);
            }
            catch (System.IO.IOException)
            {
                return Bme680Result.NotResponding;
            }
            byte[] chip = Read(REG_CHIP_ID, 1);
            if (chip == null)
                return Bme680Result.NotResponding;
            if (chip[0] != CHIP_ID)
                return Bme680Result.WrongChip;
            // Block lengths 23, 14 and 5 must cover the indexes ParseCalibration reads, up to
            // c1[22], c2[13] and c3[4].
            byte[] coeff1 = Read(0x8A, 23), coeff2 = Read(0xE1, 14), coeff3 = Read(0x00, 5);
            if (coeff1 == null || coeff2 == null || coeff3 == null)
                return Bme680Result.NotResponding;
            Bme680Calibration calibration = ParseCalibration(coeff1, coeff2, coeff3);

            Write(REG_CTRL_HUM, (byte)Sampling.X1);
            // The filter coefficient goes into bits 4–2 of the config register.
            Write(REG_CONFIG, (byte)FilterCoefficient.C3 << 2);
            // Profile registers are a base plus the profile number, which is why Write takes an
            // int register.
            Write(REG_RES_HEAT_0 + (byte)HeaterProfile.Profile1, HeaterResistance(calibration, HEATER_TEMPERATURE, AMBIENT_TEMPERATURE));
            Write(REG_GAS_WAIT_0 + (byte)HeaterProfile.Profile1, GasWait(HEATER_DURATION));
            Write(REG_CTRL_GAS_0, 0);
            Write(REG_CTRL_GAS_1, (byte)Mask.RUN_GAS | (byte)HeaterProfile.Profile1);
            // Temperature oversampling goes in bits 7–5, pressure in bits 4–2, and mode bits 1–0
            // are set to 1 for forced mode; this write starts the measurement, so every setting
            // above must be written first.
            Write(REG_CTRL_MEAS, (byte)Sampling.X2 << 5 | (byte)Sampling.X16 << 2 | 1);

            // Sleeps 150 + 50 = 200 ms, then reads once without polling.
            Thread.Sleep(HEATER_DURATION + 50);
            // 15 bytes cover registers 0x1D to 0x2B, from status through the gas bytes.
            byte[] data = Read(REG_STATUS, 15);
            if (data == null)
                return Bme680Result.NotResponding;
            if ((data[0] & 0x80) == 0)
                return Bme680Result.NoNewData;
            result = Compensate(calibration, data);
            return Bme680Result.Success;
        }

        /// <summary>
        /// The calibration parameters from the three register blocks (0x8A.., 0xE1.., 0x00..).
        /// </summary>
        public static Bme680Calibration ParseCalibration(byte[] c1, byte[] c2, byte[] c3)
        {
            // c1[i] is register 0x8A + i, c2[i] is 0xE1 + i, c3[i] is 0x00 + i.
            return new Bme680Calibration
            {
                par_t2 = (short)(c1[1] << 8 | c1[0]),
                par_t3 = (sbyte)c1[2],
                par_p1 = (ushort)(c1[5] << 8 | c1[4]),
                par_p2 = (short)(c1[7] << 8 | c1[6]),
                par_p3 = (sbyte)c1[8],
                par_p4 = (short)(c1[11] << 8 | c1[10]),
                par_p5 = (short)(c1[13] << 8 | c1[12]),
                par_p7 = (sbyte)c1[14],
                par_p6 = (sbyte)c1[15],
                par_p8 = (short)(c1[19] << 8 | c1[18]),
                par_p9 = (short)(c1[21] << 8 | c1[20]),
                par_p10 = c1[22],
                par_h2 = (ushort)(c2[0] << 4 | c2[1] >> 4),
                par_h1 = (ushort)(c2[2] << 4 | c2[1] & (byte)Mask.BIT_H1_DATA_MSK),
                par_h3 = (sbyte)c2[3],
                par_h4 = (sbyte)c2[4],
                par_h5 = (sbyte)c2[5],
                par_h6 = c2[6],
                par_h7 = (sbyte)c2[7],
                par_t1 = (ushort)(c2[9] << 8 | c2[8]),
                par_g2 = (short)(c2[11] << 8 | c2[10]),
                par_g1 = (sbyte)c2[12],
                par_g3 = (sbyte)c2[13],
                res_heat_val = (sbyte)c3[0],
                res_heat_range = (byte)((c3[2] >> 4) & 0x03),
                range_sw_err = (sbyte)((sbyte)c3[4] >> 4),
            };
        }

        /// <summary>
        /// The readings of a measurement's data registers (0x1D..0x2B).
        /// </summary>
        public static Bme680ReadResult Compensate(Bme680Calibration c, byte[] data)
        {
            // data[i] is register 0x1D + i.
            int pressAdc = data[2] << 12 | data[3] << 4 | data[4] >> 4;
            // A 20-bit reading from three registers: e.g. 0x80, 0x00, 0x00 gives 0x80000 = 524288.
            int tempAdc = data[5] << 12 | data[6] << 4 | data[7] >> 4;
            int humAdc = data[8] << 8 | data[9];
            // 10 bits: all of register 0x2A and the top two bits of 0x2B.
            int gasAdc = data[13] << 2 | data[14] >> 6;
            // Must stay below 16 to index GasRange1 and GasRange2.
            int gasRange = data[14] & (byte)Mask.GAS_RANGE;

            double var1 = (tempAdc / 16384.0 - c.par_t1 / 1024.0) * c.par_t2;
            double var2 = (tempAdc / 131072.0 - c.par_t1 / 8192.0) * (tempAdc / 131072.0 - c.par_t1 / 8192.0) * (c.par_t3 * 16.0);
            // tFine is kept for the pressure formula below; e.g. tFine = 128000 gives 25.0 °C.
            double tFine = var1 + var2;
            double temperature = tFine / 5120.0;

            var1 = tFine / 2.0 - 64000.0;
            var2 = var1 * var1 * (c.par_p6 / 131072.0);
            var2 += var1 * c.par_p5 * 2.0;
            var2 = var2 / 4.0 + c.par_p4 * 65536.0;
            var1 = (c.par_p3 * var1 * var1 / 16384.0 + c.par_p2 * var1) / 524288.0;
            var1 = (1.0 + var1 / 32768.0) * c.par_p1;
            double pressure = 1048576.0 - pressAdc;
            pressure = (pressure - var2 / 4096.0) * 6250.0 / var1;
            var1 = c.par_p9 * pressure * pressure / 2147483648.0;
            var2 = pressure * (c.par_p8 / 32768.0);
            double var3 = Math.Pow(pressure / 256.0, 3) * (c.par_p10 / 131072.0);
            pressure += (var1 + var2 + var3 + c.par_p7 * 128.0) / 16.0;

            // Humidity is corrected with the compensated temperature, not the raw reading.
            var1 = humAdc - (c.par_h1 * 16.0 + c.par_h3 / 2.0 * temperature);
            var2 = var1 * (c.par_h2 / 262144.0 * (1.0 + c.par_h4 / 16384.0 * temperature + c.par_h5 / 1048576.0 * temperature * temperature));
            var3 = c.par_h6 / 16384.0;
            double var4 = c.par_h7 / 2097152.0;
            // Clamped to 0–100 %RH.
            double humidity = Math.Max(0, Math.Min(100, var2 + (var3 + var4 * temperature) * var2 * var2));

            var1 = (1340.0 + 5.0 * c.range_sw_err) * GasRange1[gasRange];
            double gas = var1 * GasRange2[gasRange] / (gasAdc - 512.0 + var1);

            return new Bme680ReadResult { Temperature = temperature, Humidity = humidity, Pressure = pressure, GasResistance = gas };
        }

        /// <summary>
        /// The heater resistance register value for a target temperature (°C).
        /// </summary>
        public static byte HeaterResistance(Bme680Calibration c, double target, double ambient)
        {
            double var1 = c.par_g1 / 16.0 + 49.0;
            double var2 = c.par_g2 / 32768.0 * 0.0005 + 0.00235;
            double var3 = c.par_g3 / 1024.0;
            double var4 = var1 * (1.0 + var2 * target);
            double var5 = var4 + var3 * ambient;
            // With res_heat_range 0 the 4/(4+range) factor is 1, and with res_heat_val 0 the last
            // factor is 1 too.
            return (byte)(3.4 * (var5 * (4.0 / (4.0 + c.res_heat_range)) * (1.0 / (1.0 + c.res_heat_val * 0.002)) - 25));
        }

        /// <summary>
        /// The gas wait register value for a duration in ms: 6 bits of time, times 4^factor.
        /// </summary>
        public static byte GasWait(ushort duration)
        {
            // 0xFC0 = 4032 ms is 63 × 4^3, the longest encodable wait; any duration from there up
            // is capped at 0xFF.
            if (duration >= 0xFC0)
                return 0xFF;
            byte factor = 0;
            // Divides by 4 until the time fits in 6 bits: 150 becomes 37 with factor 1, giving 37
            // + 64 = 101, an actual wait of 148 ms.
            while (duration > 0x3F)
            {
                duration /= 4;
                factor++;
            }
            return (byte)(duration + factor * 64);
        }

        /// <summary>
        /// Returns the bytes read; the caller above treats null as no answer.
        /// </summary>
        private byte[] Read(byte register, byte n) => Master.ReadRegisters(bus, address, register, n);

        private void Write(int register, byte value) => Master.WriteRegister(bus, address, (byte)register, value);
    }
}
