/*
 * Defines the integer result codes that commands report. Zero means success and every other member
 * is negative. The negative codes are grouped into numeric bands by the command or stage that
 * raises them. Print option checks sit near -1100, file loading near -2000 and generic command
 * handling at -3001 to -3003. Each command keyword named in the trailing comments has its own
 * hundred-block, from -3100 down to -5400. Most command blocks open with an INVALID_KEYS member
 * and continue with per-key cases.
 */
namespace CmdCommon
{
    /// <summary>
    /// The underlying type is int and NO_ERROR is 0, so default(ErrorCode) and an unassigned field
    /// both read as success. Casting an int to this enum is not checked, so a value such as -3121
    /// gives an unnamed code unless Enum.IsDefined is tested first.
    /// </summary>
    public enum ErrorCode
    {
        NO_ERROR = 0,

        /// <summary>
        /// The -1100 band is keyed to print option names and is distinct from the -3100
        /// key-validation band of the print command.
        /// </summary>
        PRINT_INK_INVALID = -1106,
        PRINT_HIGHLIGHT_INVALID = -1108,
        PRINT_MULTIPLE_INVALID = -1113,
        PRINT_CHOKE_INVALID = -1118,
        PRINT_PAUSE_INVALID = -1119,
        PRINT_UNIDIRECTION_INVALID = -1126,
        PRINT_DIVIDE_INVALID = -1136,

        /// <summary>
        /// File-level codes that distinguish a rejected extension from a load that did not succeed.
        /// </summary>
        PRINT_FILE_EXTENSION_INVALID = -2001,
        PRINT_FILE_LOAD_FAILED = -2002,

        /// <summary>
        /// Generic codes not tied to any one command keyword.
        /// </summary>
        INVALID_COMMAND = -3001,
        UNKNOWN_COMMAND = -3002,
        EXECUTION_FAILED = -3003,

        /// <summary>
        /// Print argument validation spans -3101 to -3130, but the numbering skips values such as
        /// -3121, -3123 and -3124. Code that iterates or range-checks these must not assume
        /// contiguous numbers.
        /// </summary>
        PRINT_INVALID_KEYS = -3101, // print
        PRINT_X_MISSING = -3102, // print
        PRINT_IMAGE_MISSING = -3103, // print
        PRINT_PN_CONFLICT_OR_MISSING = -3104, // print
        PRINT_P_INVALID = -3105, // print
        PRINT_A_INVALID = -3106, // print
        PRINT_L_INVALID = -3107, // print
        PRINT_SR_CONFLICT = -3108, // print
        PRINT_S_INVALID = -3109, // print
        PRINT_R_INVALID = -3110, // print
        PRINT_W_INVALID = -3111, // print
        PRINT_D_INVALID = -3112, // print
        PRINT_AW_INVALID = -3113, // print
        PRINT_AC_INVALID = -3114, // print
        PRINT_OPTION_CONFLICT = -3115, // print
        PRINT_LO_CONFLICT = -3116, // print
        PRINT_O_INVALID = -3117, // print
        PRINT_N_INVALID = -3118, // print
        PRINT_C_MISSING = -3119, // print
        PRINT_C_LOADXML_FAILED = -3120, // print
        PRINT_C_INICC_MISSING = -3122, // print
        PRINT_C_OUTICC_MISSING = -3125, // print
        PRINT_C_ICC_MISSING = -3128, // print
        PRINT_C_RENDERINGINTENT_RANGE_INVALID = -3129, // print
        PRINT_C_INICC_APPLY_FAILED = -3130, // print
        /// <summary>
        /// Print load failures use the -3200 block, one hundred below print validation, which keeps
        /// them apart from argument checks.
        /// </summary>
        PRINT_X_LOADXML_FAILED = -3201,
        PRINT_IMAGE_LOAD_FAILED = -3202,

        SEND_INVALID_KEYS = -3301, // send
        SEND_P_INVALID = -3302, // send
        SEND_A_MISSING = -3303, // send
        SEND_D_INVALID = -3304, // send
        SEND_PN_CONFLICT = -3305, // send
        SEND_N_INVALID = -3306, // send

        EXTRACT_INVALID_KEYS = -3501, // extract
        EXTRACT_A_MISSING = -3502, // extract
        EXTRACT_XI_MISSING = -3503, // extract
        EXTRACT_X_INVALID = -3504, // extract
        EXTRACT_I_INVALID = -3505, // extract
        EXTRACT_S_INVALID = -3506, // extract
        /// <summary>
        /// Extract output failure follows the same pattern as print: the -3600 block sits one
        /// hundred below extract validation at -3500.
        /// </summary>
        EXTRACT_XML_OUTPUT_FAILED = -3601,

        CONTROL_INVALID_KEYS = -3701, // control
        CONTROL_P_INVALID = -3702, // control
        CONTROL_PN_CONFLICT = -3703, // control
        CONTROL_N_INVALID = -3704, // control

        GETLOG_INVALID_KEYS = -3901, // getlog
        GETLOG_P_INVALID = -3902, // getlog
        GETLOG_L_INVALID = -3903, // getlog
        GETLOG_PN_CONFLICT = -3904, // getlog
        GETLOG_N_INVALID = -3905, // getlog

        PICKLOG_INVALID_KEYS = -4101, // pickLog
        PICKLOG_L_MISSING = -4102, // pickLog
        PICKLOG_POM_MISSING = -4103, // pickLog
        PICKLOG_P_INVALID = -4104, // pickLog
        PICKLOG_O_INVALID = -4105, // pickLog
        PICKLOG_M_INVALID = -4106, // pickLog
        PICKLOG_S_INVALID = -4107, // pickLog
        PICKLOG_E_INVALID = -4108, // pickLog

        MERGE_INVALID_KEYS = -4201, // mergeLog
        MERGE_I_MISSING = -4202, // mergeLog
        MERGE_A_MISSING = -4203, // mergeLog
        MERGE_O_INVALID = -4204, // mergeLog
        MERGE_W_INVALID = -4205, // mergeLog
        
        STATUS_INVALID_KEYS = -4301, // getPrinterStatus
        STATUS_P_INVALID = -4302, // getPrinterStatus
        STATUS_SOM_MISSING = -4303, // getPrinterStatus
        STATUS_S_INVALID = -4304, // getPrinterStatus
        STATUS_O_INVALID = -4305, // getPrinterStatus
        STATUS_M_INVALID = -4306, // getPrinterStatus
        STATUS_PN_CONFLICT = -4307, // getPrinterStatus
        STATUS_N_INVALID = -4308, // getPrinterStatus
        
        SEPARATE_INVALID_KEYS = -4401, // separateLog
        SEPARATE_I_MISSING = -4402, // separateLog
        SEPARATE_W_INVALID = -4403, // separateLog
        SEPARATE_C_INVALID = -4404, // separateLog

        PRINTSTART_INVALID_KEYS = -4501, // printStart
        PRINTSTART_P_INVALID = -4502, // printStart
        PRINTSTART_K_INVALID = -4503, // printStart
        PRINTSTART_PN_CONFLICT = -4504, // printStart
        PRINTSTART_N_INVALID = -4505, // printStart

        NUMBER_INVALID_KEYS = -4601, // number
        NUMBER_P_INVALID = -4602, // number
        NUMBER_DSM_MISSING = -4603, // number
        NUMBER_D_INVALID = -4604, // number
        NUMBER_S_INVALID = -4605, // number
        NUMBER_M_INVALID = -4606, // number
        NUMBER_PN_CONFLICT = -4607, // number
        NUMBER_N_INVALID = -4608, // number

        PRINTTIME_INVALID_KEYS = -4901, // getPrintTime
        /// <summary>
        /// The getPrintTime block ends with an execution failure code inside its own band instead
        /// of reusing EXECUTION_FAILED at -3003.
        /// </summary>
        PRINTTIME_A_MISSING = -4902,    // getPrintTime
        PRINTTIME_T_MISSING = -4903,    // getPrintTime
        PRINTTIME_T_INVALID = -4904,    // getPrintTime
        PRINTTIME_EXEC_FAILED = -4905,  // getPrintTime
        
        /// <summary>
        /// From here on the members carry no keyword comment. Their blocks run from -5100 through
        /// -5400.
        /// </summary>
        VRATING_INVALID_KEYS = -5101,
        VRATING_P_INVALID = -5102,
        VRATING_H_INVALID = -5103,
        VRATING_V_INVALID = -5104,

        FIRINGADJ_RESET_INVALID_KEYS = -5201,
        FIRINGADJ_RESET_P_INVALID = -5202,
        FIRINGADJ_RESET_H_INVALID = -5203,
        /// <summary>
        /// Reset and non-reset firing adjustment share the -5200 block: reset takes -5201 to -5203
        /// and the plain variant continues from -5204.
        /// </summary>
        FIRINGADJ_INVALID_KEYS = -5204,
        FIRINGADJ_P_INVALID = -5205,
        FIRINGADJ_H_INVALID = -5206,
        FIRINGADJ_A_INVALID = -5207,

        PLATENADJ_RESET_INVALID_KEYS = -5301,
        PLATENADJ_RESET_P_INVALID = -5302,
        PLATENADJ_INVALID_KEYS = -5303,
        PLATENADJ_P_INVALID = -5304,
        PLATENADJ_FWD_INVALID = -5305,
        PLATENADJ_RVS_INVALID = -5306,

        /// <summary>
        /// PLATENADJ2 continues the -5300 numbering after -5306 instead of opening a new block, so
        /// three platen variants share one hundred-range.
        /// </summary>
        PLATENADJ2_INVALID_KEYS = -5307,
        PLATENADJ2_P_INVALID = -5308,
        PLATENADJ2_A1_INVALID = -5309,
        PLATENADJ2_A2_INVALID = -5310,
        PLATENADJ2_A3_INVALID = -5311,
        PLATENADJ2_A4_INVALID = -5312,

        /// <summary>
        /// White color adjustment follows the same reset-then-plain layout as the firing block,
        /// with reset at -5401 and -5402.
        /// </summary>
        WHITECOLORADJ_RESET_INVALID_KEYS = -5401,
        WHITECOLORADJ_RESET_P_INVALID = -5402,
        WHITECOLORADJ_INVALID_KEYS = -5403,
        WHITECOLORADJ_P_INVALID = -5404,
        WHITECOLORADJ_X_INVALID = -5405,
        WHITECOLORADJ_Y_INVALID = -5406,
    }
}
