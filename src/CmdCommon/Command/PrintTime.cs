using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class PrintTime : CommandBase
    {
        public PrintTime(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "A", "T")) return -4901;
            if (!args["A"].IsFileExist(utils.TargetExt)) return -4902;
            if (args["T"].IsNull()) return -4903;
            if (!args["T"].IsFilePath()) return -4904;
            return 0;
        }

        public override int Execute()
        {
            var dataPath = args["A"].ToFilePath();
            var timePath = args["T"].ToFilePath();
            if (GTApi.PrintTime(dataPath, timePath) < 0)
            {
                return -4905;
            }
            return 0;
        }
    }
}
