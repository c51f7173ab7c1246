using System;
using LDSBuslib.Interface;
using LDSBuslib.Protocol;

namespace LDSBuslib.FWUpgrade
{
    /// <summary>
    /// Sends a firmware image to a device: UNLOCK with its length, LOAD in pieces, then LOCK with
    /// its CRC (the shapes are beside the Commands members).
    /// </summary>
    public static class FirmwareUpgrade
    {
        public const int PIECE = 128;
        private const int TIMEOUT = 500;

        /// <summary>
        /// Fail when the device does not answer, refuses a piece or refuses the whole image;
        /// progress gets the bytes sent so far.
        /// </summary>
        public static FirmwareUpgradeStatus Upload(LDSBusInterface bus, byte devID, byte[] firmware, Action<int> progress)
        {
            try
            {
                Master.Select(bus, devID);
            }
            catch (System.IO.IOException)
            {
                return FirmwareUpgradeStatus.fail;
            }
            byte[] unlock = new byte[5];
            unlock[0] = (byte)Commands.UNLOCK;
            BitConverter.GetBytes(firmware.Length).CopyTo(unlock, 1);
            if (!Accepted(bus.SendData(unlock, 2, TIMEOUT), Commands.UNLOCK))
                return FirmwareUpgradeStatus.fail;
            for (int offset = 0; offset < firmware.Length; offset += PIECE)
            {
                int n = Math.Min(PIECE, firmware.Length - offset);
                byte[] load = new byte[n + 8];
                load[0] = (byte)Commands.LOAD;
                BitConverter.GetBytes(offset).CopyTo(load, 1);
                load[5] = (byte)n;
                Array.Copy(firmware, offset, load, 6, n);
                ushort crc = Checksum.Compute(load, 6, n);
                load[n + 6] = (byte)crc;
                load[n + 7] = (byte)(crc >> 8);
                if (!Accepted(bus.SendData(load, 2, TIMEOUT), Commands.LOAD))
                    return FirmwareUpgradeStatus.fail;
                progress?.Invoke(offset + n);
            }
            ushort total = Checksum.Compute(firmware, 0, firmware.Length);
            byte[] lockFrame = { (byte)Commands.LOCK, (byte)total, (byte)(total >> 8) };
            return Accepted(bus.SendData(lockFrame, 2, TIMEOUT), Commands.LOCK) ? FirmwareUpgradeStatus.success : FirmwareUpgradeStatus.fail;
        }

        private static bool Accepted(byte[] answer, Commands command)
        {
            return answer != null && answer[0] == (byte)command && answer[1] == 0;
        }
    }
}
