using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class PickLog : CommandBase
    {
        public PickLog(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "L", "P", "O", "M", "S", "E")) return -4101;
            if (!args["L"].IsFileExist()) return -4102;
            // At least one output file, P, O or M, is required.
            if (args["P"].IsNull() && args["O"].IsNull() && args["M"].IsNull()) return -4103;
            if (args["P"].IsExist() && !args["P"].IsFilePath()) return -4104;
            if (args["O"].IsExist() && !args["O"].IsFilePath()) return -4105;
            if (args["M"].IsExist() && !args["M"].IsFilePath()) return -4106;
            if (args["S"].IsExist() && !args["S"].IsTime()) return -4107;
            if (args["E"].IsExist() && !args["E"].IsTime()) return -4108;
            return 0;
        }

        public override int Execute()
        {
            var logPath = args["L"].ToFilePath();
            var printPath = args["P"].ToFilePath();
            var operationPath = args["O"].ToFilePath();
            var maintenancePath = args["M"].ToFilePath();
            // A missing or empty start or end time becomes 0 on the 2000-based scale.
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
