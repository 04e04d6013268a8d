/*
 * Calls GTApi.GetLog with a printer and the full path from L. Check accepts P or N but not both,
 * turns N into an IPv4 address in P, and requires L to be a valid path that need not exist yet;
 * Execute relies on the rewritten P.
 */
using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class GetLog : CommandBase
    {
        public GetLog(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        #region Check
        public override int Check()
        {
            if (!args.AllowKeys("", "P", "N", "L")) return (int)ErrorCode.GETLOG_INVALID_KEYS;
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return (int)ErrorCode.GETLOG_PN_CONFLICT;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return (int)ErrorCode.GETLOG_P_INVALID;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return (int)ErrorCode.GETLOG_N_INVALID;
            }
            // L is required, because a missing or empty value fails IsFilePath.
            if (!args["L"].IsFilePath()) return (int)ErrorCode.GETLOG_L_INVALID;
            return 0;
        }
        #endregion

        public override int Execute()
        {
            var printer_name = args["P"];
            var csvPath = args["L"].ToFilePath();
            return GTApi.GetLog(printer_name, csvPath);
        }
    }
}
