/*
 * Checks and runs status, which fetches the state of the printer named by P or reached through N.
 * It writes up to three parts of that state, chosen by S, O and M, each to a file or, when its
 * value is empty, to standard output. Check resolves N into P; Execute turns each switch into a
 * path or an empty value and returns the library's result.
 */
using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class Status : CommandBase
    {
        public Status(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        #region Check
        public override int Check()
        {
            if (!args.AllowKeys("", "P", "N", "S", "O", "M")) return (int)ErrorCode.STATUS_INVALID_KEYS;
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return (int)ErrorCode.STATUS_PN_CONFLICT;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return (int)ErrorCode.STATUS_P_INVALID;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return (int)ErrorCode.STATUS_N_INVALID;
            }
            // At least one of S, O or M is required; an empty one goes to standard output.
            if (args["S"].IsNull() && args["O"].IsNull() && args["M"].IsNull()) return (int)ErrorCode.STATUS_SOM_MISSING;
            // IsNull is false for a switch given with no value, so such a switch passes the test
            // above and is accepted here as empty.
            if (args["S"].IsExist() && !args["S"].IsEmptyOrFilePath()) return (int)ErrorCode.STATUS_S_INVALID;
            if (args["O"].IsExist() && !args["O"].IsEmptyOrFilePath()) return (int)ErrorCode.STATUS_O_INVALID;
            if (args["M"].IsExist() && !args["M"].IsEmptyOrFilePath()) return (int)ErrorCode.STATUS_M_INVALID;
            return 0;
        }
        #endregion

        public override int Execute()
        {
            var printer_name = args["P"];
            var statPath = args["S"].ToEmptyOrFilePath();
            var optPath = args["O"].ToEmptyOrFilePath();
            var maintPath = args["M"].ToEmptyOrFilePath();
            return GTApi.GetStatus(printer_name,
                                   statPath,
                                   optPath,
                                   maintPath);
        }
    }
}
