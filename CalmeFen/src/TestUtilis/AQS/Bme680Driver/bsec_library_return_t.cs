/*
 * Result codes grouped by operation, with the sign carrying severity. Zero is success, every E_
 * code is negative, and every W_ and I_ code is positive. A value below zero therefore marks
 * failure, and a value above zero marks a non-fatal notice.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{

    //BOSCH Bm688 驱动程序代码 (Ver. 4.4.8)
    public enum bsec_library_return_t
    {
        /* success */
        BSEC_OK = 0,

        /* errors for do_steps() */
        BSEC_E_DOSTEPS_INVALIDINPUT        = -1,
        BSEC_E_DOSTEPS_VALUELIMITS         = -2,
        /// <summary>
        /// No member is -3, -4 or -5; the positive codes 2 to 5 are interleaved among the errors
        /// instead.
        /// </summary>
        BSEC_W_DOSTEPS_TSINTRADIFFOUTOFRANGE = 4,
        BSEC_E_DOSTEPS_DUPLICATEINPUT      = -6,
        BSEC_I_DOSTEPS_NOOUTPUTSRETURNABLE = 2,
        BSEC_W_DOSTEPS_EXCESSOUTPUTS       = 3,
        BSEC_W_DOSTEPS_GASINDEXMISS        = 5,

        /* errors for sensor_settings */
        BSEC_E_SU_WRONGDATARATE             = -10,
        /// <summary>
        /// No member is -11, so the codes are not a dense range and cannot serve as array indices.
        /// </summary>
        BSEC_E_SU_SAMPLERATELIMITS          = -12,
        BSEC_E_SU_DUPLICATEGATE             = -13,
        BSEC_E_SU_INVALIDSAMPLERATE         = -14,
        BSEC_E_SU_GATECOUNTEXCEEDSARRAY     = -15,
        BSEC_E_SU_SAMPLINTVLINTEGERMULT     = -16,
        BSEC_E_SU_MULTGASSAMPLINTVL         = -17,
        BSEC_E_SU_HIGHHEATERONDURATION      = -18,
        /// <summary>
        /// Warnings and info for this group start at 10, just past the step codes 2 to 5.
        /// </summary>
        BSEC_W_SU_UNKNOWNOUTPUTGATE         = 10,
        BSEC_W_SU_MODINNOULP                = 11,
        BSEC_I_SU_SUBSCRIBEDOUTPUTGATES     = 12,
        BSEC_I_SU_GASESTIMATEPRECEDENCE     = 13,

        /* errors for BSEC_PROCESS_DATA_CONFIGURATION */
        BSEC_E_PARSE_SECTIONEXCEEDSWORKBUFFER = -32,
        BSEC_E_CONFIG_FAIL                    = -33,
        BSEC_E_CONFIG_VERSIONMISMATCH         = -34,
        BSEC_E_CONFIG_FEATUREMISMATCH         = -35,
        BSEC_E_CONFIG_CRCMISMATCH             = -36,
        BSEC_E_CONFIG_EMPTY                   = -37,
        BSEC_E_CONFIG_INSUFFICIENTWORKBUFFER  = -38,
        /// <summary>
        /// No member is -39 between these two.
        /// </summary>
        BSEC_E_CONFIG_INVALIDSTRINGSIZE       = -40,
        BSEC_E_CONFIG_INSUFFICIENTBUFFER      = -41,

        /* errors for bsec_set_[configuration/state] functions */
        BSEC_E_SET_INVALIDCHANNELIDENTIFIER   = -100,
        /// <summary>
        /// Values -101 to -103 have no members.
        /// </summary>
        BSEC_E_SET_INVALIDLENGTH              = -104,

        /* warnings for get_version_string */
        BSEC_W_SC_CALL_TIMING_VIOLATION   = 100,
        /// <summary>
        /// Warnings here start at 100, above every other positive code.
        /// </summary>
        BSEC_W_SC_MODEXCEEDULPTIMELIMIT   = 101,
        BSEC_W_SC_MODINSUFFICIENTWAITTIME = 102
    };  
}
