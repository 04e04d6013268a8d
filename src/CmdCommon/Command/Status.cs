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
            if (!args.AllowKeys("", "P", "N", "S", "O", "M")) return -4301;
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return -4307;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return -4302;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return -4308;
            }
            // At least one of S, O or M is required; an empty one goes to standard output.
            if (args["S"].IsNull() && args["O"].IsNull() && args["M"].IsNull()) return -4303;
            if (args["S"].IsExist() && !args["S"].IsEmptyOrFilePath()) return -4304;
            if (args["O"].IsExist() && !args["O"].IsEmptyOrFilePath()) return -4305;
            if (args["M"].IsExist() && !args["M"].IsEmptyOrFilePath()) return -4306;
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
