using LDSBuslib.Interface;
using LDSBuslib.Protocol;
using System;

namespace CalmeFen.TestUtilis
{
    public class GPIOControl
    {
        /// <summary>
        /// Builds a two-byte command, SETDIO followed by a state byte, and sends it over the bus.
        /// Returns false if the send fails or throws, true otherwise.
        /// </summary>
        public static bool GPIOWrite(LDSBusInterface ldsinterface, bool red, bool green, bool blue, bool on)
        {
            try
            {
                // The low three bits start set, and each colour clears its bit. Red clears bit 1
                // (7 & 5 = 5), green clears bit 0 (7 & 6 = 6), and blue clears bit 2 (7 & 3 = 3).
                // Red and green together give 4.
                byte ioState = 7; //B0000111
                if (red)
                {
                    ioState &= 5; //B00000101
                }
                if (green)
                {
                    ioState &= 6; //B00000110
                }
                if (blue)
                {
                    ioState &= 3; //B00000011
                }
                if (on)
                {
                    // Bit 4 is ORed in after the colour masks, so it is never cleared by them. For
                    // example, red with on gives 5 | 16 = 21.
                    ioState |= 16;//B00010000
                }
                byte[] ioCmd = new byte[2] { (byte)Commands.SETDIO, ioState};
                if (!ldsinterface.SendData(ioCmd))
                {
                    return false;
                }
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

    }
}
