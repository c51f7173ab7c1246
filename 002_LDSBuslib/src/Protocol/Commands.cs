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
        LOAD = 4,
        RANDOM,
        IDENTIFY,
        UNLOCK,
        LOCK,
        GETUUID = 32,
        INFO,
        STATUS,
        ECHO,
        CONFIGAIO,
        CONFIGDIO,
        GETAIO,
        SETDIO,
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
