namespace LDSBuslib.Protocol
{
    /// <summary>
    /// Values not given explicitly count up from the previous one: GETUUID 32 makes INFO 33, STATUS
    /// 34, ECHO 35, and READ 96 makes WRITEN 99.
    /// </summary>
    public enum BasicCommands
    {
        RESET = 1,
        IDENTIFY = 6,
        GETUUID = 32,
        INFO,
        STATUS,
        ECHO,
        SETI2CREGON = 44,
        SETI2CREGOFF,
        SETI2CSPEED,
        READ = 96,
        READN,
        WRITE,
        WRITEN,
    }

    public enum Commands
    {
        RESET = 1,
        /// <summary>
        /// [04 offset(4, LE) n d0..d(n-1) crcL crcH], CRC = Checksum.Compute(d), a firmware piece
        /// at offset (in order) → [04 status], 0 = stored, 1 = refused (CRC or offset wrong).
        /// </summary>
        LOAD = 4,
        RANDOM,
        IDENTIFY,
        /// <summary>
        /// [07 length(4, LE)], the firmware's length → [07 status], 0 = ready to load.
        /// </summary>
        UNLOCK,
        /// <summary>
        /// [08 crcL crcH], the CRC (Checksum.Compute) of the whole firmware → [08 status], 0 = the
        /// firmware is complete and runs, 1 = refused.
        /// </summary>
        LOCK,
        GETUUID = 32,
        INFO,
        STATUS,
        ECHO,
        CONFIGAIO,
        CONFIGDIO,
        /// <summary>
        /// [26 channel] → [26 channel lo hi], the raw 16-bit reading of the probe's analog
        /// channel (0 = the probe's measurement).
        /// </summary>
        GETAIO,
        /// <summary>
        /// [27 state], the digital outputs (bit 0 green, 1 red, 2 blue, 4 on); no answer.
        /// </summary>
        SETDIO,
        /// <summary>
        /// [28 port] → [28 port state], the digital outputs of port 0 as they stand.
        /// </summary>
        GETDIO,
        GETPCA,
        SETPWMON,
        SETPWMOFF,
        /// <summary>
        /// Counting from GETUUID = 32, this is 44 and the next two are 45 and 46, matching
        /// BasicCommands.
        /// </summary>
        SETI2CREGON,
        SETI2CREGOFF,
        SETI2CSPEED,
        READ = 96,
        READN,
        WRITE,
        WRITEN,
    }
}
