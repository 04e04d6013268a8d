using CmdCommon;
using CmdCommon.Command;
using System.Drawing;

namespace CmdCommon.Command
{
    class Extract : CommandBase
    {
        public Extract(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "A", "X", "I", "S")) return (int)ErrorCode.EXTRACT_INVALID_KEYS;
            if (!args["A"].IsFileExist()) return (int)ErrorCode.EXTRACT_A_MISSING;
            if (args["X"].IsNull() && args["I"].IsNull()) return (int)ErrorCode.EXTRACT_XI_MISSING;
            // An empty X means the XML goes to standard output; any other value must be a path.
            if (args["X"].IsExist() && !args["X"].IsEmptyOrFilePath()) return (int)ErrorCode.EXTRACT_X_INVALID;
            if (args["I"].IsExist() && !args["I"].IsFilePath(".png")) return (int)ErrorCode.EXTRACT_I_INVALID;
            // S only matters with I, so it is validated only when both are present.
            if (args["I"].IsExist() && args["S"].IsExist() && !args["S"].IsInteger(8)) return (int)ErrorCode.EXTRACT_S_INVALID;
            return 0;
        }

        public override int Execute()
        {
            var filePath = args["A"].ToFilePath();
            var gtdata = new GTDATA(0);
            string outPath = null;
            var outSize = Size.Empty;
            if (args["I"].IsExist())
            {
                outPath = args["I"].ToFilePath();
                if (args["S"].IsExist())
                {
                    // The eight characters split into width and height, for example "01200080"
                    // gives 120 by 80; without S, Size.Empty is passed.
                    outSize = new Size(args["S"].ToInteger(0, 4), args["S"].ToInteger(4, 4));
                }
            }
            var ret = GTApi.ExtractData(filePath, ref gtdata, outPath, outSize);
            // A negative result is returned as is, and no XML is written.
            if (ret < 0)
            {
                return ret;
            } 
            if (args["X"].IsExist())
            {
                if (args["X"].IsEmpty())
                {
                    if (!Utility.StdoutXML(gtdata))
                        return (int)ErrorCode.EXTRACT_XML_OUTPUT_FAILED;
                }
                else if (!Utility.SaveXML(args["X"].ToFilePath(), gtdata))
                    return (int)ErrorCode.EXTRACT_XML_OUTPUT_FAILED;
            }
            return 0;
        }
    }
}
