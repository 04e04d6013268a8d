/*
 * Checks and runs send, which passes an existing print data file A to the printer named by P or
 * reached through N. Check resolves N into P before looking at A, and D, when given, must be a
 * boolean. Execute uses the call with the D flag only when D is present and returns the library's
 * result unchanged.
 */
using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class Send : CommandBase
    {
        public Send(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "A", "P", "N", "D")) return (int)ErrorCode.SEND_INVALID_KEYS;
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return (int)ErrorCode.SEND_PN_CONFLICT;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return (int)ErrorCode.SEND_P_INVALID;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return (int)ErrorCode.SEND_N_INVALID;
            }
            // A must exist and carry the target extension; a file without the extension fails
            // here.
            if (!args["A"].IsFileExist(utils.TargetExt)) return (int)ErrorCode.SEND_A_MISSING;
            if (args["D"].IsExist() && !args["D"].IsBoolean()) return (int)ErrorCode.SEND_D_INVALID;
            return 0;
        }

        public override int Execute()
        {
            var printer_name = args["P"];
            var dataPath = args["A"].ToFilePath();
            // With D the printer drops the job once it has printed it.
            if (args["D"].IsExist())
                return GTApi.PrintData_AJD(printer_name, dataPath, (byte)(args["D"].ToBoolean() ? 1 : 0));
            return GTApi.PrintData(printer_name, dataPath);
        }
    }
}
