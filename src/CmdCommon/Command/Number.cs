/*
 * Calls GTApi.GetNumber for a printer with up to three output paths, D, S and M. Check accepts P
 * or N, moves N into P as an IPv4 address, and requires at least one output, each either empty or
 * a valid path. Execute passes the GetNumber result back unchanged.
 */
using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class Number : CommandBase
    {
        public Number(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        #region Check
        public override int Check()
        {
            if (!args.AllowKeys("", "P", "N", "D", "S", "M")) return (int)ErrorCode.NUMBER_INVALID_KEYS;
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return (int)ErrorCode.NUMBER_PN_CONFLICT;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return (int)ErrorCode.NUMBER_P_INVALID;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return (int)ErrorCode.NUMBER_N_INVALID;
            }
            // A null value means the option was not given, so the check fails only when all three
            // are absent.
            if (args["D"].IsNull() && args["S"].IsNull() && args["M"].IsNull()) return (int)ErrorCode.NUMBER_DSM_MISSING;
            if (args["D"].IsExist() && !args["D"].IsEmptyOrFilePath()) return (int)ErrorCode.NUMBER_D_INVALID;
            if (args["S"].IsExist() && !args["S"].IsEmptyOrFilePath()) return (int)ErrorCode.NUMBER_S_INVALID;
            if (args["M"].IsExist() && !args["M"].IsEmptyOrFilePath()) return (int)ErrorCode.NUMBER_M_INVALID;
            return 0;
        }
        #endregion

        public override int Execute()
        {
            var printer_name = args["P"];
            // Each output reaches GetNumber in one of three forms: null when the option is absent,
            // an empty string when it is given without a value, or a full path.
            var digitPath = args["D"].ToEmptyOrFilePath();
            var serialPath = args["S"].ToEmptyOrFilePath();
            var macPath = args["M"].ToEmptyOrFilePath();
            return GTApi.GetNumber(printer_name,
                                   digitPath,
                                   serialPath,
                                   macPath);
        }
    }
}
