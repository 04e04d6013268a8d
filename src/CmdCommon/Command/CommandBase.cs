/*
 * Defines the two-step contract for commands: Check validates the arguments and returns zero or an
 * error code, then Execute does the work.
 */
namespace CmdCommon.Command
{
    public abstract class CommandBase
    {
        protected Arguments args;
        protected PrinterUtilsBase utils;

        public CommandBase(Arguments args, PrinterUtilsBase utils)
        {
            this.args = args;
            this.utils = utils;
        }

        public abstract int Check();

        public abstract int Execute();
    }
}
