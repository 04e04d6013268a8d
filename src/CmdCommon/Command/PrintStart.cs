using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class PrintStart : CommandBase
    {
        public PrintStart(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "P", "N", "K")) return -4501;
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return -4504;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return -4502;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return -4505;
            }
            if (args["K"].IsExist() && !args["K"].IsInteger()) return -4503;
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
