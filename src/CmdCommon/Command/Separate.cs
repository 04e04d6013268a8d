using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class Separate : CommandBase
    {
        public Separate(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "I", "W", "C")) return (int)ErrorCode.SEPARATE_INVALID_KEYS;
            if (!args["I"].IsFileExist(utils.TargetExt)) return (int)ErrorCode.SEPARATE_I_MISSING;
            // W and C are outputs. They need only be paths with the target extension.
            if (!args["W"].IsFilePath(utils.TargetExt)) return (int)ErrorCode.SEPARATE_W_INVALID;
            if (!args["C"].IsFilePath(utils.TargetExt)) return (int)ErrorCode.SEPARATE_C_INVALID;
            return 0;
        }

        public override int Execute()
        {
            var dataPath = args["I"].ToFilePath();
            var whitePath = args["W"].ToFilePath();
            var colorPath = args["C"].ToFilePath();
            // W receives the white part and C the colour part.
            var ret = GTApi.SeparateData(dataPath, whitePath, colorPath);
            if (ret < 0)
            {
                return ret;
            }
            return 0;
        }
    }
}
