namespace LDSBuslib.Protocol
{
    /// <summary>
    /// Frames the master sends to the selected device; the same values as Commands.READ..WRITEN.
    /// </summary>
    public enum MessagIDMsterToSlave : byte
    {
        /// <summary>[60 addr reg] → [60 value]</summary>
        LMTS_I2C_READ = 0x60,
        /// <summary>[61 addr reg n] → [61 n d0..d(n-1) crcL crcH], CRC = Checksum.Compute(d)</summary>
        LMTS_I2C_WRITE_READ = 0x61,
        /// <summary>[62 addr reg value] → [62]</summary>
        LMTS_I2C_WRITE = 0x62,
        /// <summary>[63 addr reg cnt p0..p(cnt-1) crcL crcH], CRC = Checksum.Compute(p) → [63 cnt crcL crcH]</summary>
        LMTS_I2C_WRITEN = 0x63,
    }
}
