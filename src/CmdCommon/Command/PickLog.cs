/*
 * Passes an existing log file L, up to three output paths P, O and M, and optional start S and end
 * E times to GTApi.PickLog. Check requires L to exist and at least one output path to be given.
 * Execute converts each time to seconds with ToGTTime and returns PickLog's result.
 */
using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class PickLog : CommandBase
    {
        public PickLog(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "L", "P", "O", "M", "S", "E")) return (int)ErrorCode.PICKLOG_INVALID_KEYS;
            if (!args["L"].IsFileExist()) return (int)ErrorCode.PICKLOG_L_MISSING;
            if (args["P"].IsNull() && args["O"].IsNull() && args["M"].IsNull()) return (int)ErrorCode.PICKLOG_POM_MISSING;
            if (args["P"].IsExist() && !args["P"].IsFilePath()) return (int)ErrorCode.PICKLOG_P_INVALID;
            if (args["O"].IsExist() && !args["O"].IsFilePath()) return (int)ErrorCode.PICKLOG_O_INVALID;
            if (args["M"].IsExist() && !args["M"].IsFilePath()) return (int)ErrorCode.PICKLOG_M_INVALID;
            if (args["S"].IsExist() && !args["S"].IsTime()) return (int)ErrorCode.PICKLOG_S_INVALID;
            if (args["E"].IsExist() && !args["E"].IsTime()) return (int)ErrorCode.PICKLOG_E_INVALID;
            return 0;
        }

        public override int Execute()
        {
            var logPath = args["L"].ToFilePath();
            // Absent outputs become null, since ToFilePath returns null for null or empty text.
            var printPath = args["P"].ToFilePath();
            var operationPath = args["O"].ToFilePath();
            var maintenancePath = args["M"].ToFilePath();
            // An absent S or E becomes 0.
            var startTime = args["S"].ToGTTime();
            var endTime = args["E"].ToGTTime();
            var ret = GTApi.PickLog(logPath,
                                    printPath,
                                    operationPath,
                                    maintenancePath,
                                    startTime,
                                    endTime);
            return ret;
        }
    }
}
