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
            if (!args.AllowKeys("", "P", "N", "L")) return -3901;
            // Exactly one of P or N must be given. N is then resolved into P for Execute.
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return -3904;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return -3902;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return -3905;
            }
            // L only needs to be a valid path; the file does not have to exist yet.
            if (!args["L"].IsFilePath()) return -3903;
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
