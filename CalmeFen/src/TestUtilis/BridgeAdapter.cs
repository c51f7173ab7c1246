using System.Linq;
using System.Threading;
using CalmeFen.OtherSettings;
using CalmeFen.TestUtilis.HondeSoilSensor;
using LDSBuslib.Interface;
using LDSBuslib.Protocol;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// Modbus RTU requests to the sensor behind a bridge adapter (through ModbusCommand, with
    /// the adapter out of pull mode), and the names and units of its settings file.
    /// </summary>
    public static class BridgeAdapter
    {
        /// <summary>
        /// How long the sensor gets to answer before the adapter's buffer is read.
        /// </summary>
        private const int ANSWER_WAIT = 30;

        /// <summary>
        /// The data bytes of count registers from start (function 3 or 4), or null when the
        /// sensor does not answer or its answer is bad.
        /// </summary>
        public static byte[] ReadRegisters(LDSBusInterface bus, byte slave, byte function, ushort start, byte count)
        {
            byte[] frame = ModbusCommand.GenerateModBusCommand(new byte[] { slave, function, (byte)(start >> 8), (byte)start, 0, count });
            if (!ModbusCommand.ModBusSendReadCommand(bus, frame, count))
                return null;
            Thread.Sleep(ANSWER_WAIT);
            byte[] answer = Answer(bus, slave, function, count * 2 + 5);
            return answer?.Skip(3).Take(count * 2).ToArray();
        }

        /// <summary>
        /// Writes registers from start (function 0x10) and checks the sensor's answer.
        /// </summary>
        public static bool WriteRegisters(LDSBusInterface bus, byte slave, ushort start, byte[] data)
        {
            byte[] frame = ModbusCommand.GenerateWriteMultipeRegisterCommand(slave, 0x10, start, (ushort)(data.Length / 2), data);
            return Send(bus, frame, 8);
        }

        /// <summary>
        /// Writes one register with the given function (6 writes a single register).
        /// </summary>
        public static bool WriteRegister(LDSBusInterface bus, byte slave, byte function, ushort register, ushort value)
        {
            byte[] frame = ModbusCommand.GenerateModBusCommand(new byte[] { slave, function, (byte)(register >> 8), (byte)register, (byte)(value >> 8), (byte)value });
            return Send(bus, frame, 8);
        }

        private static bool Send(LDSBusInterface bus, byte[] frame, int answerLength)
        {
            if (!ModbusCommand.ModBusSendWriteCommand(bus, frame))
                return false;
            Thread.Sleep(ANSWER_WAIT);
            return Answer(bus, frame[0], frame[1], answerLength) != null;
        }

        private static byte[] Answer(LDSBusInterface bus, byte slave, byte function, int length)
        {
            byte[] answer = ModbusCommand.ModBusReceiveCommand(bus, (byte)length);
            if (answer == null || answer[0] != slave || answer[1] != function ||
                Checksum.modbus_compute_crc16(answer, 0, length - 2) != (answer[length - 2] | answer[length - 1] << 8))
                return null;
            return answer;
        }

        /// <summary>
        /// The address the sensor answers at: each is asked for register start in turn.
        /// </summary>
        public static byte? FindSlave(LDSBusInterface bus, byte function, ushort start)
        {
            for (int slave = 1; slave <= 247; slave++)
                if (ReadRegisters(bus, (byte)slave, function, start, 1) != null)
                    return (byte)slave;
            return null;
        }

        public static BridgeAdapterSensorInfo Settings => BridgeAdapterSetting.GetBridgeAdapterSensorInfo();

        /// <summary>
        /// The name and units of a measurement class, from the settings file.
        /// </summary>
        public static (string name, string units) Describe(BridgeAdapterSensorInfo settings, ushort classid)
        {
            var known = settings?.ClassIDs?.Where(c => c.classid == classid).ToList();
            return known != null && known.Count > 0 ? (known[0].classname, known[0].units) : ("Class 0x" + classid.ToString("X4"), "");
        }
    }
}
