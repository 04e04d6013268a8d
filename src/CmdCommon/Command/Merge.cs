using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class Merge : CommandBase
    {
        public Merge(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "I", "A", "W", "O")) return (int)ErrorCode.MERGE_INVALID_KEYS;
            if (!args["I"].IsFileExist()) return (int)ErrorCode.MERGE_I_MISSING;
            if (!args["A"].IsFileExist()) return (int)ErrorCode.MERGE_A_MISSING;
            if (!args["W"].IsNull() && !args["W"].IsInteger()) return (int)ErrorCode.MERGE_W_INVALID;
            // Extension matching is exact and case-sensitive, because BelongTo compares strings
            // ordinally.
            if (args["O"].IsNullOrEmpty() || !args["O"].IsFilePath(utils.TargetExt)) return (int)ErrorCode.MERGE_O_INVALID;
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
            // Negative results pass through; any other result is reported as zero.
            if (ret < 0)
            {
                return ret;
            }
            return 0;
        }
    }
}
