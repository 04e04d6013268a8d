using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class Merge : CommandBase
    {
        public Merge(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "I", "A", "W", "O")) return -4201;
            if (!args["I"].IsFileExist()) return -4202;
            if (!args["A"].IsFileExist()) return -4203;
            // An empty W fails IsInteger and is rejected, so the empty-string branch in Execute is
            // never reached.
            if (!args["W"].IsNull() && !args["W"].IsInteger()) return -4205;
            // The output extension must be one of the utils TargetExt values and must match its
            // case.
            if (args["O"].IsNullOrEmpty() || !args["O"].IsFilePath(utils.TargetExt)) return -4204;
            return 0;
        }

        public override int Execute()
        {
            var firstPath = args["I"].ToFilePath();
            var secondPath = args["A"].ToFilePath();
            // When W is missing the wait is 0.
            var wait = args["W"].IsNullOrEmpty()
                                ? 0
                                : args["W"].ToInteger();
            var savePath = args["O"].ToFilePath();
            var ret = GTApi.StackData(firstPath, secondPath, wait, savePath);
            if (ret < 0)
            {
                return ret;
            }
            return 0;
        }
    }
}
