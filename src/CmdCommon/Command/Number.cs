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
            if (!args.AllowKeys("", "P", "N", "D", "S", "M")) return -4601;
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return -4607;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return -4602;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return -4608;
            }
            // At least one of D, S or M is required.
            if (args["D"].IsNull() && args["S"].IsNull() && args["M"].IsNull()) return -4603;
            // An empty value is allowed here and reaches GetNumber as an empty string, while a
            // missing option reaches it as null.
            if (args["D"].IsExist() && !args["D"].IsEmptyOrFilePath()) return -4604;
            if (args["S"].IsExist() && !args["S"].IsEmptyOrFilePath()) return -4605;
            if (args["M"].IsExist() && !args["M"].IsEmptyOrFilePath()) return -4606;
            return 0;
        }
        #endregion

        public override int Execute()
        {
            var printer_name = args["P"];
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
