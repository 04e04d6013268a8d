/*
 * Runs one command line: parses the arguments, picks a command by the name stored under the empty
 * key, then calls Check and Execute, stopping at the first negative result.
 */
namespace CmdCommon
{
    using CmdCommon.Command;

    internal class CommandRunner
    {
        public CommandRunner(ICommandFactory factory)
        {
            this.args = new Arguments();
            this.commandFactory = factory;
        }

        public int Run(string[] _args)
        {
            int iRc = this.args.Parse(_args);

            if (iRc < 0)
                iRc -= 3000;

            // An empty argument list returns 0. Switches with no name, such as "-X" alone, return
            // INVALID_COMMAND, because AllowKeys("") rejects the key "X".
            if (iRc >= 0 && this.args[""].IsNullOrEmpty())
                return this.args.AllowKeys("") ? 0 : (int)ErrorCode.INVALID_COMMAND;

            if (iRc >= 0)
                iRc = this.CreateCommand();

            if (iRc >= 0 && this.command != null)
                iRc = this.command.Check();

            if (iRc >= 0 && this.command != null)
                iRc = this.command.Execute();

            return iRc;
        }

        private int CreateCommand()
        {
            string name = this.args[""];

            if (this.commandFactory.TryGetCommand(name, args, out this.command))
                return 0;

            return (int)ErrorCode.UNKNOWN_COMMAND;
        }

        private Arguments args;
        private CommandBase command;
        private readonly ICommandFactory commandFactory;
    }
}
