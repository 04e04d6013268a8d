using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class Send : CommandBase
    {
        public Send(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "A", "P", "N", "D")) return -3301;
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return -3305;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return -3302;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return -3306;
            }
            if (!args["A"].IsFileExist(utils.TargetExt)) return -3303;
            if (args["D"].IsExist() && !args["D"].IsBoolean()) return -3304;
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
