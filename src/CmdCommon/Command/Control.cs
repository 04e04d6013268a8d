/*
 * Sends one control operation to a printer. Check accepts only the bare command word plus P or N,
 * and rewrites N into P, so Execute reads only P and Check has to run first. Execute turns the
 * word into an opcode and returns the result of GTApi.ControlPrinter.
 */
using CmdCommon;
using CmdCommon.Command;

namespace CmdCommon.Command
{
    class Control : CommandBase
    {
        public Control(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        public override int Check()
        {
            if (!args.AllowKeys("", "P", "N")) return (int)ErrorCode.CONTROL_INVALID_KEYS;
            // Exactly one of P and N must be given; the XOR is false when both or neither are
            // present.
            if (!(args["P"].IsExist() ^ args["N"].IsExist())) return (int)ErrorCode.CONTROL_PN_CONFLICT;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return (int)ErrorCode.CONTROL_P_INVALID;
            if (args["N"].IsExist())
            {
                // An IP is copied as is and a host name is replaced by its first IPv4 address, so
                // after a successful Check, P holds a printer name or IPv4 text.
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return (int)ErrorCode.CONTROL_N_INVALID;
            }
            return 0;
        }

        public override int Execute()
        {
            var opcode = 0;
            var printer_name = args["P"];

            // The word is matched case-insensitively, so "flush" gives opcode 7; an unknown word
            // fails with the same code as an invalid key.
            switch (args[""].ToUpper())
            {
                case "CIRCULATION":
                    opcode = 0;
                    break;
                case "AUTOCLEANING":
                    opcode = 1;
                    break;
                case "PRINTDISABLE":
                    opcode = 2;
                    break;
                case "PRINTENABLE":
                    opcode = 3;
                    break;
                case "MENULOCK":
                    opcode = 4;
                    break;
                case "MENUUNLOCK":
                    opcode = 5;
                    break;
                case "FLUSH":
                    opcode = 7;
                    break;
                default:
                    return (int)ErrorCode.CONTROL_INVALID_KEYS;
            }
            // The GTApi result becomes the command's return value unchanged.
            return GTApi.ControlPrinter(printer_name, opcode, 0, 0);
        }
    }
}
