/*
 * Checks and runs printstart, which tells the printer named by P, or reached through N, to print
 * the job it holds. Check requires exactly one of P and N, resolves N into P, and accepts K only
 * as an integer. Execute passes K in one control call and returns its result.
 */
using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class PrintStart : CommandBase
    {
        public PrintStart(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "P", "N", "K")) return (int)ErrorCode.PRINTSTART_INVALID_KEYS;
            // The XOR is false both when neither switch and when both are given.
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return (int)ErrorCode.PRINTSTART_PN_CONFLICT;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return (int)ErrorCode.PRINTSTART_P_INVALID;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return (int)ErrorCode.PRINTSTART_N_INVALID;
            }
            if (args["K"].IsExist() && !args["K"].IsInteger()) return (int)ErrorCode.PRINTSTART_K_INVALID;
            return 0;
        }

        public override int Execute()
        {
            var printer_name = args["P"];
            // Opcode 6 prints the held job K times; a missing K gives 0, the job's own copies.
            return GTApi.ControlPrinter(printer_name, 6, args["K"].ToInteger(), 0);
        }
    }
}
