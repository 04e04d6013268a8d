/*
 * Checks and runs printtime, which has the library estimate the print time of the print data file
 * A and write it to the file T. Any negative result becomes one command code; any other result
 * returns 0.
 */
using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class PrintTime : CommandBase
    {
        public PrintTime(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "A", "T")) return (int)ErrorCode.PRINTTIME_INVALID_KEYS;
            if (!args["A"].IsFileExist(utils.TargetExt)) return (int)ErrorCode.PRINTTIME_A_MISSING;
            // A T with no value is not null, so it passes this test and then fails IsFilePath with
            // the invalid code.
            if (args["T"].IsNull()) return (int)ErrorCode.PRINTTIME_T_MISSING;
            if (!args["T"].IsFilePath()) return (int)ErrorCode.PRINTTIME_T_INVALID;
            return 0;
        }

        public override int Execute()
        {
            var dataPath = args["A"].ToFilePath();
            var timePath = args["T"].ToFilePath();
            if (GTApi.PrintTime(dataPath, timePath) < 0)
            {
                return (int)ErrorCode.PRINTTIME_EXEC_FAILED;
            }
            return 0;
        }
    }
}
